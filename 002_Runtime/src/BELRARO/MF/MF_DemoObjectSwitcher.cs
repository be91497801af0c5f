/*
 * Cycles through Objects one per frame: Awake leaves only the first active, and each Update turns
 * off the first active object and turns on the next, wrapping from the last back to the first.
 */
using UnityEngine;

namespace BELRARO.MF
{
    public class MF_DemoObjectSwitcher : MonoBehaviour
    {
        public GameObject[] Objects;
        private int _currentIndex = 0;

        private void Awake()
        {
            for (int i = 0; i < Objects.Length; i++)
            {
                Objects[i].SetActive(i == _currentIndex);
            }
        }

        private void Update()
        {
            for (int i = 0; i < Objects.Length; i++)
            {
                // If no object is active, the loop finds nothing and the frame changes nothing.
                if (!Objects[i].activeSelf) continue;

                int nextIndex = i < Objects.Length - 1 ? i + 1 : 0;

                Objects[i].SetActive(false);
                Objects[nextIndex].SetActive(true);

                break;
            }
        }
    }
}
