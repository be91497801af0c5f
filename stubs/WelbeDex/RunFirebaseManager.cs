// Stand-in for the maker's WelbeDex Firebase manager: no Firebase here; it keeps the instance id and prints what it does.
namespace WelbeDex.Services
{
    public class RunFirebaseManager
    {
        public string FirebaseInstanceId { get; private set; } = "Firebase Null";

        public void Initialize()
        {
            FirebaseInstanceId = "local-instance";
            UnityEngine.Debug.Log("Firebase: initialized (" + FirebaseInstanceId + ")");
        }
    }
}
