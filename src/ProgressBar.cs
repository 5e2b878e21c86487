/*
 * Animates a fill bar toward the share of questions answered so far. SetQuestions stores the total
 * and empties the bar. Reset then starts an animation from the current fill toward the new target,
 * choosing green or red by whether the correct count rose since the previous call. While enabled,
 * Update moves the fill, colour and container height over time seconds, and stops changing them
 * once progress reaches 1.
 */
namespace SchoolProject
{
  using UnityEngine;
  using UnityEngine.UI;
  using TMPro;

  public class ProgressBar : MonoBehaviour
  {
    [Tooltip ("Progress fill speed. In seconds.")]
    [SerializeField] private float time = 0.5f;

    [SerializeField] private RectTransform percentageAnimateContainer = null;
    [SerializeField] private Image progressBar = null;
    [SerializeField] private Color barColorStart = Color.white;
    [SerializeField] private Color barColorIncorrect = Color.red;
    [SerializeField] private Color barColorCorrect = Color.green;

    [SerializeField] private TextMeshProUGUI textPercentage = null;
    [SerializeField] private TextMeshProUGUI textTotalQuestions = null;
    [SerializeField] private TextMeshProUGUI textCorrectQuestions = null;

    private float currentTime = 0.0f;
    private float height = 0.0f;

    private int totalQuestions = 0;
    private float fillStart = 0.0f;
    private float fillTarget = 0.0f;
    private float slowDownTime = 0.0f;

    private int correctAnswers = 0;

    private Color targetColor;

    public float SlowDownTime { get { return slowDownTime; } set { slowDownTime = value; } }

    private void Awake ()
    {
      // The bar's full height is read once; UpdateProgressBar scales the container from it.
      height = progressBar.GetComponent<RectTransform> ().sizeDelta.y;
      // Disabled so that nothing animates until Reset is called with true.
      enabled = false;
    }

    private void Update ()
    {
      UpdateProgressBar ();
    }

    public void SetQuestions (int _questions)
    {
      textTotalQuestions.text = _questions.ToString ();
      totalQuestions = _questions;
      progressBar.fillAmount = 0.0f;
      fillStart = 0.0f;
    }

    public void Reset (bool _toggle, int _currentQuestion, int _correctAnswers)
    {
      enabled = _toggle;
      currentTime = 0.0f;

      progressBar.color = barColorStart;

      fillStart = progressBar.fillAmount;
      // Requires SetQuestions to have run with a nonzero total. For example, question 3 of 10
      // targets a fill of 0.3.
      fillTarget = (float) _currentQuestion / totalQuestions;

      textPercentage.text = _currentQuestion.ToString ();

      // Compares against the count from the previous Reset: going from 2 to 3 correct picks the
      // correct colour, while staying at 2 picks the incorrect one.
      targetColor = (_correctAnswers > correctAnswers)
        ? barColorCorrect
        : barColorIncorrect;
      
      correctAnswers = _correctAnswers;
      textCorrectQuestions.text = correctAnswers.ToString ();
    }

    private void UpdateProgressBar ()
    {
      if (currentTime < 1.0f)
      {
        // Progress is normalised to 0..1, so with time 0.5 the animation finishes in half a
        // second. Lerp clamps an overshoot on the last frame to exactly 1.
        currentTime += Time.deltaTime / time;
        progressBar.fillAmount = Mathf.Lerp (fillStart, fillTarget, currentTime);
        // The height grows with the fill; with height 100 and fill 0.3 the container becomes 61
        // tall.
        percentageAnimateContainer.sizeDelta = new Vector2 (
          percentageAnimateContainer.sizeDelta.x, 1.0f + height * progressBar.fillAmount * 2.0f);
        progressBar.color = Color.Lerp (barColorStart, targetColor, currentTime);
      }
    }
  }
}
