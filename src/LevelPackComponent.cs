using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    public class LevelPackComponent : MonoBehaviour
    {
        private LevelPackData data;
        [SerializeField]
        private Button buttonBuy;
        [SerializeField]
        private int lecturePassMin = 2;
        public int LecturePassMin
        {
            get { return lecturePassMin; }
        }

        public void Setup(LevelPackData _data)
        {
            data = _data;
            //si on a déjà acheté ce pack : le désactiver pour ne plus l'avoir sur la page achat
            if (data.IsBought)
            {
                gameObject.SetActive(false);

            }
        }

        public void Buy()
        {
            // Prevents buying the same pack twice.
            if (data.IsBought) { return; }

            data.Buy();
            data.Save();
            // Disabling the Button stops further clicks during the delay.
            buttonBuy.enabled = false;
            // Invoke finds Disable by name, so renaming that method breaks this without a compile
            // error.
            Invoke("Disable", 1f);
        }
        //permet de désactiver le GameObject mais uniquement après un temps ou le joueur
        //a eu le temps de voir que ses points ont diminués et que son LevelPack s'est bougé
        private void Disable()
        {
            gameObject.SetActive(false);

        }
    }

}
