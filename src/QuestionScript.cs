/*
 * Moves an exam object in a straight line from a start transform to an end transform over a set
 * time. When it arrives, it reports an unanswered question to the Exam. EnableMovement resets it
 * to the start and turns Update on; DisableMovement turns it off.
 */
using SchoolProject;
using UnityEngine;

/// <summary>
/// Attached to the prefab "Exam_" to control debrise movement
/// </summary>
public class QuestionScript : MonoBehaviour
{
    [SerializeField] private Exam exam;
    private Coroutine moveCoroutine;
    [SerializeField] private Transform startPosition;
    [SerializeField] private Transform endPosition;
    [SerializeField] private RectTransform rectCanvas;
    [SerializeField] private float startSpeed;
    private float totalTime;
    private float remainingTime;
    private float slowDownTime;
    private bool isActive;

    public float SlowDownTime { get { return slowDownTime; } set { slowDownTime = value; } }

    private void Awake()
    {
        SetSpeed();

        // The component starts disabled until EnableMovement is called.
        if (!isActive)
        {
            enabled = false;
        }
    }
    public void EnableMovement(float _time)
    {
        DisableMovement();
        transform.position = startPosition.position;
        totalTime = _time;
        remainingTime = 0f;
        isActive = true;
        enabled = true;
    }

    private void Update()
    {
        if (!isActive) return;

        if (remainingTime < 1)
        {
            // Progress grows by deltaTime / totalTime / slowDownTime, so with totalTime 10 and
            // slowDownTime 2 the end is reached after 20 seconds.
            remainingTime += Time.deltaTime / totalTime / slowDownTime;
            transform.position = Vector2.Lerp(startPosition.position, endPosition.position, remainingTime);
            if (remainingTime >= 1)
            {
                exam.AnswerQuestion(false); //It's going to end the Exam/Question which in turn disables this script
            }
        }
    }
    public void DisableMovement()
    {
        isActive = false;
        enabled = false;
    }

    private void SetSpeed()
    {

        float height = rectCanvas.lossyScale.y;
        startSpeed *= height;
    }
}
