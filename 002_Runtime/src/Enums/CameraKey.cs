/*
 * Names for camera setups; PLAYER_CAMERA is 0 and so the default.
 */
namespace Runtime.Enums
{
    public enum CameraKey
    {
        PLAYER_CAMERA,
        PAN_CAMERA,
        CUT_CAMERA,
        PLANE_CAMERA,
        IntroCamera,
        IntroCameraStart,
        VictoryCamera,
        LevelComplete,
        LevelFail,
    }
}
