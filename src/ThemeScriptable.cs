using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    /// <summary>
    /// One theme asset: its price, the equation colour and the three pieces of background art.
    /// </summary>
    [CreateAssetMenu(fileName = "Theme_", menuName = "SchoolProject/Theme", order = 0)]
    public class ThemeScriptable : ScriptableObject
    {
        public string ID;
        public int Medals;
        public int RequiredAnswers;
        public PassMedal PassMedal;
        public bool IsDefaultTheme;
        public Color ColorChars;
        public Sprite SpriteBackground;
        public Sprite SpriteEdge;
        public Sprite SpriteMask;

        public void SetBackground(Image _background, Image _edge, Image _mask)
        {
            _background.sprite = SpriteBackground;
            _edge.sprite = SpriteEdge;
            _mask.sprite = SpriteMask;
        }
    }
}
