/*
 * Switches scene objects on and off in fixed pairs: it shows or hides a wall, swaps the closed
 * door for a slightly open one, and swaps the first cat-food object for the second.
 */
using UnityEngine;
using static TweenHelper;

namespace evlera
{
    /// <summary>
    /// ネコを動かす
    /// </summary>
    public class CatController : MonoBehaviour
    {
        [SerializeField]
        private GameObject doorLittleOpen;
        [SerializeField]
        private GameObject doorClose;
        [SerializeField]
        private GameObject wall;
        [SerializeField]
        private GameObject catFood01;
        [SerializeField]
        private GameObject catFood02;

        public void ActiveWall()
        {
            wall.SetActive(true);
        }

        public void DisableWall()
        {
            wall.SetActive(false);
            // Hiding the wall also deactivates the object carrying this component, so the cat
            // setup leaves the scene along with the wall.
            gameObject.SetActive(false);
        }

        public void ActiveDoorLittleOpen()
        {
            doorClose.SetActive(false);
            doorLittleOpen.SetActive(true);
        }

        public void UpdateCatFood()
        {
            catFood01.SetActive(false);
            catFood02.SetActive(true);
        }
    }
}
