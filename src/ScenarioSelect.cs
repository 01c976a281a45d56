/*
 * Builds the scenario select screen in Awake. It picks a scale from the screen height, then places
 * a title with shadow, a backdrop shadow, six cards in a two-column, three-row grid and a back
 * button. OpenScenario hides every card but the tapped one and opens its details. A Back parameter
 * closes the details and shows the hidden cards. activeScenarioCard holds the open card and is
 * null while the grid is shown.
 */
using UnityEngine;

public class ScenarioSelect : MonoBehaviour
{
    public GameObject ScenarioCardObject;
    public GameObject TitleTextObject;
    public GameObject ScenarioSelectShadowObject;
    public GameObject BackButtonObject;

    private float cardScale;
    private ButtonGeneric backButton;
    private ScenarioCard activeScenarioCard;
    private ScenarioCard[] scenarioCards;

    private void Awake()
    {
        // Heights up to 800 use 0.5, heights of 1600 and up use 1.5, and the rest use 1. A
        // 1080-pixel screen gives 1.0 and a 720-pixel screen gives 0.5.
        cardScale = 1.0f;

        if (Screen.height <= 800)
        {
            cardScale = 0.5f;
        }

        if (Screen.height >= 1600)
        {
            cardScale = 1.5f;
        }

        // Every layout position is measured from this fixed world point.
        Vector3 position = new Vector3(400.0f, 300.0f, -10.0f);
        transform.position = position;
        // Children parented below keep their own world positions, so their offsets and scales are
        // multiplied by cardScale explicitly.
        transform.localScale *= cardScale;

        // At scale 0.5 the title sits 220 above the centre, with its shadow 3 further left and 3
        // lower.
        float titleOffsetY = 440.0f * cardScale;
        float titleShadowOffset = 6.0f * cardScale;

        GameObject title = (GameObject)Instantiate(TitleTextObject, position + new Vector3(0.0f, titleOffsetY, -20.0f), Quaternion.identity);
        title.GetComponent<TextMesh>().text = "The Castle";
        title.transform.localScale *= 2.0f * cardScale;
        title.transform.parent = transform;

        GameObject titleShadow = (GameObject)Instantiate(TitleTextObject, position + new Vector3(-titleShadowOffset, titleOffsetY - titleShadowOffset, -20.0f), Quaternion.identity);
        titleShadow.GetComponent<TextMesh>().text = "<color=#333>The Castle</color>";
        titleShadow.transform.localScale *= 2.0f * cardScale;
        titleShadow.transform.parent = transform;

        float shadowBuffer = 16.0f * cardScale;

        // The backdrop shadow is pushed 16 scaled units down and left, at a z 4 greater than the
        // centre's.
        GameObject ScenarioSelectShadow = (GameObject)Instantiate(ScenarioSelectShadowObject, position + new Vector3(-shadowBuffer, -shadowBuffer, 4.0f), Quaternion.identity);
        ScenarioSelectShadow.transform.localScale *= cardScale;
        ScenarioSelectShadow.transform.parent = transform;

        // Card grid offsets: columns at ±390, rows at 213, -47 and -307.
        float columnOffsetX = 390.0f * cardScale;
        float topRowY = 213.0f * cardScale;

        // At scale 0.5 the grid columns land at x 205 and 595 and the rows at 406.5, 276.5 and
        // 146.5.
        float middleRowY = -47.0f * cardScale;
        float bottomRowY = -307.0f * cardScale;

        // Card depth is not scaled.
        float cardZ = -20;

        // Cards are not parented to this object, so the loop after creation scales them
        // separately.
        scenarioCards = new ScenarioCard[6];

        scenarioCards[0] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(-columnOffsetX, topRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        // The arguments are title, allied count, enemy count, stars, detail text and locked flag.
        // Only the sixth card is created locked.
        scenarioCards[0].Initialize("The Vanishing Court", 1, 3, 3,
                                    "This is the first mission.\nIt is easy!",
                                    false, this);

        scenarioCards[1] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(columnOffsetX, topRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        scenarioCards[1].Initialize("Breakthrough", 1, 3, 2,
                                    "Text text text\nHey there pal!\nAnd more!\nShoowop doo\nhoootie hoo",
                                    false, this);

        scenarioCards[2] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(-columnOffsetX, middleRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        scenarioCards[2].Initialize("Getting Started", 1, 3, 1,
                                    "More test text",
                                    false, this);

        scenarioCards[3] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(columnOffsetX, middleRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        scenarioCards[3].Initialize("Hopes and Dreams", 1, 3, 2,
                                    "Still testing!",
                                    false, this);

        scenarioCards[4] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(-columnOffsetX, bottomRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        scenarioCards[4].Initialize("Against the Wall", 1, 3, 0,
                                    "Yup. Works.",
                                    false, this);

        scenarioCards[5] = ((GameObject)Instantiate(ScenarioCardObject,
                                                    position + new Vector3(columnOffsetX, bottomRowY, cardZ),
                                                    Quaternion.identity)).GetComponent<ScenarioCard>();
        scenarioCards[5].Initialize("The Pawn King", 99, 99, 0,
                                    "How what who?",
                                    true, this);

        // Scaling happens after Initialize, so each card's parented parts scale and shift with it.
        for (int i = 0; i < scenarioCards.Length; i++)
        {
            scenarioCards[i].gameObject.transform.localScale *= cardScale;
        }

        // The back button keeps its prefab position, moved 30 units toward -z, and is handed this
        // game object.
        backButton = ((GameObject)Instantiate(BackButtonObject)).GetComponent<ButtonGeneric>();
        backButton.transform.position += Vector3.forward * -30.0f;
        backButton.SetParentObject(gameObject);
    }

    public void OpenScenario(ScenarioCard scenarioCard)
    {
        for (int i = 0; i < scenarioCards.Length; i++)
        {
            // Equals on Unity objects compares identity, so only the passed card stays active.
            if (!scenarioCards[i].Equals(scenarioCard))
            {
                scenarioCards[i].gameObject.SetActive(false);
            }
        }

        activeScenarioCard = scenarioCard;
        activeScenarioCard.ShowDetails(cardScale);
    }

    public void ButtonTappedWithParameter(string parameter)
    {
        // Parameters other than Back are ignored, and Back does nothing while no card is open.
        if (parameter.Equals("Back"))
        {
            if (activeScenarioCard != null)
            {
                for (int i = 0; i < scenarioCards.Length; i++)
                {
                    if (!scenarioCards[i].Equals(activeScenarioCard))
                    {
                        // Cards are reactivated before CloseDetails, and clearing
                        // activeScenarioCard makes a repeated Back a no-op.
                        scenarioCards[i].gameObject.SetActive(true);
                    }
                }

                activeScenarioCard.CloseDetails(cardScale);
                activeScenarioCard = null;
            }
        }

    }
}
