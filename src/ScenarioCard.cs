/*
 * Builds one scenario card from prefabs: outline, shadow, title with shadow, info text and, when
 * unlocked, three stars. OnTap passes the card to ScenarioSelect, which calls ShowDetails to
 * detach the text and stars and enlarge the card to a details panel. CloseDetails undoes that from
 * the position and scale saved by ShowDetails, so the two must alternate. The detail text object
 * exists only between these two calls.
 */
using UnityEngine;

public class ScenarioCard : MonoBehaviour
{
    public GameObject ScenarioSmallOutline;
    public GameObject ScenarioSmallShadow;
    public GameObject TitleTextObject;
    public GameObject InfoTextObject;
    public GameObject MenuStarObject;

    private bool isLocked;

    private GameObject detailText;
    private GameObject infoText;
    private GameObject outline;
    private GameObject shadow;
    private GameObject titleText;
    private GameObject titleShadow;

    private MenuStar[] menuStars;
    private ScenarioSelect scenarioSelect;

    private string detailString;

    private Vector3 basePosition;
    private Vector3 baseScale;
    /// <summary>
    /// Scale factors are applied to each spawned prefab's own localScale.
    /// </summary>
    private float infoTextScale = 1.5f;
    private float menuStarScale = 0.75f;
    private float menuStarOffsetX = 110.0f;

    /// <summary>
    /// Z offsets along Vector3.forward put the outline and shadow at fixed depths in front of or
    /// behind the card.
    /// </summary>
    private float outlineZ = -21.0f;
    private float shadowZ = -19.0f;
    private float titleTextScale = 0.95f;

    /// <summary>
    /// These offsets are added to the card's world position and are unscaled in Initialize, while
    /// CloseDetails multiplies them by the card scale.
    /// </summary>
    private Vector3 detailTextOffset = new Vector3(0.0f, 30.0f, -4.0f);
    private Vector3 infoTextPosition = new Vector3(-180.0f, -40.0f, -24.0f);
    private Vector3 infoTextLockedOffset = new Vector3(0.0f, -40.0f, -4.0f);
    private Vector3 middleMenuStarPosition = new Vector3(160.0f, -40.0f, -24.0f);
    
    private Vector3 titleTextPosition = new Vector3(0.0f, 65.0f, -24.0f);
    private Vector3 titleShadowPosition = new Vector3(-4.0f, 61.0f, -22.0f);

    public void Initialize(string titleString, int alliedPieces, int enemyPieces,
                           int stars, string detailString, bool isLocked,
                           ScenarioSelect scenarioSelect)
    {
        this.detailString = detailString;
        this.isLocked = true;
        this.scenarioSelect = scenarioSelect;

        // Each part is spawned at a world position and then parented, so it keeps that position.
        // Scaling the card afterwards, as ScenarioSelect does, moves and scales the parts with it.
        outline = (GameObject)Instantiate(ScenarioSmallOutline, transform.position + Vector3.forward * outlineZ, Quaternion.identity);
        outline.transform.parent = transform;

        shadow = (GameObject)Instantiate(ScenarioSmallShadow, transform.position + Vector3.forward * shadowZ, Quaternion.identity);
        shadow.transform.parent = transform;

        titleText = (GameObject)Instantiate(TitleTextObject, transform.position + titleTextPosition, Quaternion.identity);
        titleText.transform.localScale *= titleTextScale;
        titleText.transform.parent = transform;
        titleText.GetComponent<TextMesh>().text = titleString;

        // The shadow is offset 4 left and 4 down from the title and sits at z -22, against the
        // title's -24.
        titleShadow = (GameObject)Instantiate(TitleTextObject, transform.position + titleShadowPosition, Quaternion.identity);
        titleShadow.transform.localScale *= titleTextScale;
        titleShadow.transform.parent = transform;
        titleShadow.GetComponent<TextMesh>().text = "<color=#333>" + titleString + "</color>";

        // Locked cards show only the info text at the locked offset and build no stars.
        if (isLocked)
        {
            infoText = (GameObject)Instantiate(InfoTextObject, transform.position + infoTextLockedOffset, Quaternion.identity);
            infoText.transform.localScale *= infoTextScale;
            infoText.transform.parent = transform;
            infoText.GetComponent<TextMesh>().text = "Locked!";

            // Locked cards have their collider turned off.
            collider.enabled = false;
        }
        else
        {
            infoText = (GameObject)Instantiate(InfoTextObject, transform.position + infoTextPosition, Quaternion.identity);
            infoText.transform.localScale *= infoTextScale;
            infoText.transform.parent = transform;
            infoText.GetComponent<TextMesh>().text = alliedPieces.ToString() + " vs " + enemyPieces.ToString();

            menuStars = new MenuStar[3];

            // Stars sit at the middle offset minus, plus and plus 110 on x, so they land at x 50,
            // 160 and 270 from the card centre, all at y -40.
            menuStars[0] = ((GameObject)Instantiate(MenuStarObject, transform.position + middleMenuStarPosition + Vector3.left * menuStarOffsetX, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[0].transform.localScale *= menuStarScale;
            menuStars[0].transform.parent = transform;
            menuStars[1] = ((GameObject)Instantiate(MenuStarObject, transform.position + middleMenuStarPosition, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[1].transform.localScale *= menuStarScale;
            menuStars[1].transform.parent = transform;
            menuStars[2] = ((GameObject)Instantiate(MenuStarObject, transform.position + middleMenuStarPosition + Vector3.right * menuStarOffsetX, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[2].transform.localScale *= menuStarScale;
            menuStars[2].transform.parent = transform;

            // One star turns the first one bronze, two make two silver, and three make all gold.
            // Any other count, 0 included, leaves the stars as spawned.
            switch (stars)
            {
                case 1:
                    menuStars[0].SetBronze();
                    break;
                case 2:
                    menuStars[0].SetSilver();
                    menuStars[1].SetSilver();
                    break;
                case 3:
                    menuStars[0].SetGold();
                    menuStars[1].SetGold();
                    menuStars[2].SetGold();
                    break;
            }
        }
    }
    
    public void OnTap()
    {
        scenarioSelect.OpenScenario(this);
    }

    public void ShowDetails(float scale)
    {
        // This is the x shift that moves the card to 400. The info text and stars get the same
        // shift to keep their spacing, so a card at x 10 gives offset 390.
        float offset = 400.0f - transform.position.x;

        // The parts are detached before the card is moved and rescaled, so the 920 by 768 panel
        // scale does not stretch or move them.
        titleText.transform.parent = null;
        // Title, info and star heights are fixed screen values times the given scale. At scale 0.5
        // the title sits at y 435 and the info row at 128.
        titleText.transform.position = new Vector3(400.0f, 870.0f * scale, titleText.transform.position.z);

        titleShadow.transform.parent = null;
        titleShadow.transform.position = new Vector3(400.0f - 4.0f * scale, 870.0f * scale - 4.0f * scale, titleShadow.transform.position.z);

        infoText.transform.parent = null;
        infoText.transform.position = new Vector3(infoText.transform.position.x + offset, 256.0f * scale, infoText.transform.position.z);

        for (int i = 0; i < menuStars.Length; i++)
        {
            menuStars[i].transform.parent = null;
            menuStars[i].transform.position = new Vector3(menuStars[i].transform.position.x + offset, 256.0f * scale, menuStars[i].transform.position.z);
        }

        // The base position and scale are saved here for CloseDetails. A second ShowDetails
        // without a close would save the enlarged values instead.
        basePosition = transform.position;
        transform.position = new Vector3(400.0f, 550.0f * scale, transform.position.z);

        baseScale = transform.localScale;
        transform.localScale = new Vector3(920.0f, 768.0f, 1.0f) * scale;

        collider.enabled = false;

        // The detail text is not parented to the card, is scaled by both factors, and is destroyed
        // again in CloseDetails.
        detailText = (GameObject)Instantiate(InfoTextObject, transform.position + detailTextOffset * scale, Quaternion.identity);
        detailText.transform.localScale *= infoTextScale * scale;
        detailText.GetComponent<TextMesh>().text = detailString;
    }

    public void CloseDetails(float scale)
    {
        transform.localScale = baseScale;
        transform.position = basePosition;

        // The part positions are rebuilt from the layout offsets times the scale, not restored
        // from saved values. So the scale passed in must match the card scale used when the grid
        // was built.
        titleText.transform.position = transform.position + titleTextPosition * scale;
        titleShadow.transform.position = transform.position + titleShadowPosition * scale;
        infoText.transform.position = transform.position + infoTextPosition * scale;
        menuStars[0].transform.position = transform.position + middleMenuStarPosition * scale + Vector3.left * menuStarOffsetX * scale;
        menuStars[1].transform.position = transform.position + middleMenuStarPosition * scale;
        menuStars[2].transform.position = transform.position + middleMenuStarPosition * scale + Vector3.right * menuStarOffsetX * scale;

        // Reparenting happens after positioning because assigning a parent keeps the world
        // position already set.
        titleText.transform.parent = transform;
        titleShadow.transform.parent = transform;
        infoText.transform.parent = transform;

        menuStars[0].transform.parent = transform;
        menuStars[1].transform.parent = transform;
        menuStars[2].transform.parent = transform;

        Destroy(detailText);

        collider.enabled = true;
    }
}
