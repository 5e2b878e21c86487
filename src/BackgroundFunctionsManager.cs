/*
 * Spawns a random number of text objects from a Resources prefab inside a container at startup.
 * Each shows one of the configured function strings at a random size, rotation and position, and
 * each is driven by an attached RandomFunctionScript. Awake fixes the count, builds the positions
 * list, then creates the texts, which read positions and randomFunctions by the same index.
 * Afterwards the manager toggles every text's IsMainMenu flag and hands out random strings on
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundFunctionsManager : MonoBehaviour
{
    [SerializeField] private GameObject functionsContainer;
    [SerializeField] private float functionsContainerPadding;
    [SerializeField] private string prefabPath;
    [SerializeField] private int minFunctions;
    [SerializeField] private int maxFunctions;
    [SerializeField] private int fontSizeMin, fontSizeMax;
    [SerializeField] private float fadeSpeed; //How fast the text will fade
    [SerializeField] private float moveSpeed; //How fast the text will move
    [SerializeField] private float functionsDistance; //How much space between the functions

    [Header("Must be > than max functions")]
    [SerializeField] private string[] randomFunctions;

    private int functionsCount;
    private List<GameObject> functions = new List<GameObject>();
    private List<Vector2> positions = new List<Vector2>();
    public bool IsMainMenu { get; set; }

    private void Awake()
    {
        IsMainMenu = true;
        // Unity's integer Random.Range excludes the maximum, so with min 3 and max 6 the count is
        // 3, 4 or 5. randomFunctions needs at least that many entries.
        functionsCount = Random.Range(minFunctions, maxFunctions);
        // Positions must exist before CreateTexts runs, because it reads positions[i] for each i
        // below functionsCount.
        CreatePositions();
        CreateTexts();
    }

    private void CreateTexts()
    {
        for (int i = 0; i < functionsCount; i++)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            go.AddComponent<RandomFunctionScript>();
            functions.Add(go);
            go.transform.GetChild(0).GetComponent<Text>().fontSize = Random.Range(fontSizeMin, fontSizeMax);
            // The first string of each text is taken in array order, not at random; later strings
            // come from GetRandomFunction.
            go.transform.GetChild(0).GetComponent<Text>().text = randomFunctions[i];
            go.transform.Rotate(0, 0, Random.Range(0, 360));
            // Scale is reset to 1 after parenting because SetParent keeps world scale by default.
            // localPosition is then measured in the container's space.
            go.transform.SetParent(functionsContainer.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = positions[i];
            go.GetComponent<RandomFunctionScript>().Initialize(fadeSpeed, moveSpeed, this);
        }
    }

    /// <summary>
    /// Creates random positions so there always is space between
    /// </summary>
    private void CreatePositions()
    {

        float width = functionsContainer.GetComponent<RectTransform>().sizeDelta.x;
        float height = functionsContainer.GetComponent<RectTransform>().sizeDelta.y;
        for (int outer = 0; outer < functionsCount; outer++)
        {

            // Candidates lie between the padding and the container's sizeDelta minus the padding
            // on each axis.
            float positionX = Random.Range(functionsContainerPadding, width - functionsContainerPadding);
            float positionY = Random.Range(functionsContainerPadding, height - functionsContainerPadding);

            if (positions.Count > 0)
            {
                // Each candidate is checked against every earlier position, with x and y handled
                // separately.
                for (int i = 0; i < positions.Count; i++)
                {
                    if (positions[i].x - functionsDistance < positionX
                        && positions[i].x + functionsDistance > positionX)
                    {
                        if (positions[i].x - functionsDistance < positionX
                            ) //Location is "left" overlapping
                        {
                            positionX += functionsDistance;
                        }
                        if (positions[i].x + functionsDistance > positionX)
                        {
                            positionX -= functionsDistance;
                        }

                    }

                    if (positions[i].y - functionsDistance < positionY
                        && positions[i].y + functionsDistance > positionY)
                    {
                        if (positions[i].y - functionsDistance < positionY
                        ) //Location is "left" overlapping
                        {
                            positionY += functionsDistance;
                        }
                        if (positions[i].y + functionsDistance > positionY)
                        {
                            positionY -= functionsDistance;
                        }

                    }
                }
            }
            positions.Add(new Vector2(positionX, positionY));
        }
    }

    public void SetIsMainMenu(bool isMainMenu)
    {
        for (int i = 0; i < functionsCount; i++)
        {
            // This reaches every created text, since functions holds exactly functionsCount
            // entries after Awake.
            functions[i].GetComponent<RandomFunctionScript>().IsMainMenu = isMainMenu;
        }
    }

    public string GetRandomFunction()
    {
        // Any entry can be picked, so the same string may show on several texts at once.
        return randomFunctions[Random.Range(0, randomFunctions.Length)];
    }
}
