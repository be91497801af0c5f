/*
 * Store account choices for Google Play and the App Store. Unity saves enum fields as numbers, so
 * add new members at the end.
 */
namespace Garnodor.Editor
{
    public enum GooglePlayAccount
    {
        TaldeVio,
        EvsaTia,
        LandeVio,
        LordeDor,
        LionStudios,
        QualeVik,
        ZalteNia
    }

    public enum AppstoreAccount
    {
        SelraRia,
        GarveNia,
        Garnodor,
        LionStudios,
        CalnoVel
    }
}
