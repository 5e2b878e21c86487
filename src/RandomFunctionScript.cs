using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the background functions
/// </summary>
public class RandomFunctionScript : MonoBehaviour
{
    public bool fadeIn;
    public bool wait;
    public float fadeSpeed;
    public float moveSpeed;
    private MoveSide moveSide;
    private CanvasGroup cg;
    private float endPositionMove;
    private float progress;
    private float waitTime;
    private bool isSet;
    public bool IsMainMenu { get; set; }

    private BackgroundFunctionsManager backgroundFunctionsManager;
    private float moveLeftRightX = 1f;
    private float moveLeftRightY = -1f;

    /// <summary>
    /// Setups the script. Fade speed and move speed is random
    /// </summary>
    public void Initialize(float _fadeSpeed, float _moveSpeed, BackgroundFunctionsManager _backgroundFunctionsManager)
    {
        isSet = true;
        IsMainMenu = true;
        backgroundFunctionsManager = _backgroundFunctionsManager;
        fadeSpeed = RandomizeSpeed(_fadeSpeed);
        moveSpeed = RandomizeSpeed(_moveSpeed);
        cg = GetComponent<CanvasGroup>();
        SetFadeStartAlpha();
        SetMoveSide();
    }

    /// <summary>
    /// Sets fadeIn to true if number is even
    /// </summary>
    private void SetFadeStartAlpha()
    {
        // Random.Range(0, 20) gives values 0 to 19, so fading in and fading out each start with a
        // chance of one in two.
        int oddInt = Random.Range(0, 20) % 2;
        if (oddInt == 0)
        {
            fadeIn = true;
            cg.alpha = 0;
            // Texts that start by fading in move in the opposite direction, and DoMoveSide's sign
            // flip during fade-out sends them back along the same path.
            moveLeftRightX = -1f;
            moveLeftRightY = 1;
        }
        else
        {
            cg.alpha = 1;
            progress = 1;
        }
    }

    /// <summary>
    /// Decides the direction it's going to float
    /// </summary>
    private void SetMoveSide()
    {
        // The integer overload excludes 3, so each of the three move sides has a chance of one in
        // three.
        int move = Random.Range(0, 3);
        if (move == 0)
        {
            moveSide = MoveSide.Both;
        }
        else if (move == 1)
        {
            moveSide = MoveSide.Horizontal;
        }
        else
        {
            moveSide = MoveSide.Vertical;
        }
    }

    /// <summary>
    /// Give the speed a small randomness
    /// </summary>
    private float RandomizeSpeed(float speed)
    {
        // Adds a random 0 to 0.2 to the given speed; 1.5 becomes somewhere between 1.5 and 1.7.
        return Random.Range(((speed * 1000f)), (speed * 1000f) + 200f) / 1000f;
    }

    private void Update()
    {
        // Frozen until Initialize runs and whenever the main menu flag is cleared.
        if (!isSet || !IsMainMenu) return;

        if (fadeIn) FadeIn();
        else FadeOut();

        if (wait) WaitTime();
    }

    /// <summary>
    /// Fade in the text. When fully faded, wait for a bit and then call fade out
    /// </summary>
    private void FadeIn()
    {
        // While waiting, fading stops and the text stays still until WaitTime clears the flag.
        if (wait) return;
        progress += Time.deltaTime * fadeSpeed;
        cg.alpha = progress;

        DoMoveSide(1);

        if (progress >= 1)
        {
            fadeIn = false;
            cg.alpha = 1;
            wait = true;
        }
    }

    /// <summary>
    /// Fade down the text. When fully faded, wait for a bit and then call fade in
    /// </summary>
    private void FadeOut()
    {
        if (wait) return;
        progress -= Time.deltaTime * fadeSpeed;
        cg.alpha = progress;

        DoMoveSide(-1);

        if (progress <= 0)
        {
            fadeIn = true;
            cg.alpha = 0;
            wait = true;
            // The text is swapped while fully invisible, so the change is never seen.
            transform.GetChild(0).GetComponent<Text>().text = backgroundFunctionsManager.GetRandomFunction();
        }
    }

    private void WaitTime()
    {
        if (fadeIn)
        {
            // After a fade-out the counter rises from about 0 past 1; after a fade-in it falls
            // from about 1 below 0, so each wait lasts about 1/fadeSpeed seconds.
            waitTime += Time.deltaTime * fadeSpeed;
        }
        else
        {
            waitTime -= Time.deltaTime * fadeSpeed;
        }


        if (waitTime > 1) { wait = false; }
        else if (waitTime < 0) { wait = false; }
    }

    /// <summary>
    /// Moves the functions around
    /// </summary>
    private void DoMoveSide(float side)
    {
        switch (moveSide)
        {
            case MoveSide.Both:
                transform.localPosition = new Vector2(transform.localPosition.x + side * Time.deltaTime * moveSpeed * moveLeftRightX, transform.localPosition.y + side * Time.deltaTime * moveSpeed * moveLeftRightY);
                break;
            case MoveSide.Horizontal:
                transform.localPosition = new Vector2(transform.localPosition.x + side * Time.deltaTime * moveSpeed * moveLeftRightX, transform.localPosition.y);
                break;
            case MoveSide.Vertical:
                transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + side * Time.deltaTime * moveSpeed * moveLeftRightY);
                break;
            default:
                break;
        }
    }
}
