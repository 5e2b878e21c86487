/*
 * Slides a strip of shop panels toward one of several target transforms. The Next and Previous
 * buttons change the index and hide themselves at the ends.
 */
using UnityEngine;

namespace SchoolProject
{
    public class UIShop : MonoBehaviour
    {
        [SerializeField] private Transform uIShops;
        [SerializeField] private Transform[] positions;
        [SerializeField] private float moveSpeed = 15;

        [SerializeField] private GameObject buttonPrevious;
        [SerializeField] private GameObject buttonNext;

        private int currentShop = 0;

        private void Awake()
        {
            buttonPrevious.SetActive(false);
        }

        public void UIOpen()
        {
            gameObject.SetActive(true);
        }

        public void UIClose()
        {
            gameObject.SetActive(false);
        }

        private void Update()
        {
            // Each frame the Lerp covers a fraction of the remaining distance, so the strip eases
            // in rather than arriving at a fixed time.
            uIShops.position = Vector3.Lerp(uIShops.position, positions[currentShop].position, Time.deltaTime * moveSpeed);
        }

        public void NextShop()
        {
            if (currentShop < (positions.Length - 1))
            {
                currentShop += 1;
            }
            buttonPrevious.SetActive(true);

            //Is a phone, then ad is hidden for 3 gold
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the Next button hides one step before the last panel. With 4
                // positions it hides at index 2, so index 3 is reachable only on other platforms.
                if (currentShop == (positions.Length - 2))
                {
                    buttonNext.SetActive(false);
                }
            }//Is Desktop, then ad is shown for 3 gold
            else
            {
                if (currentShop == (positions.Length - 1))
                {
                    buttonNext.SetActive(false);
                }
            }
        }

        public void PreviousShop()
        {
            if (currentShop > 0)
            {
                currentShop -= 1;
            }
            buttonNext.SetActive(true);
            if (currentShop == 0)
            {
                buttonPrevious.SetActive(false);
            }
        }
    }


}
