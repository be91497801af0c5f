// Stand-in for the maker's WelbeDex coroutine manager: a MonoBehaviour that runs coroutines for plain classes.
using UnityEngine;

namespace WelbeDex.Services
{
    public class CoroutineManager : MonoBehaviour
    {
    }
}
