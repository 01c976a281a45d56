/*
 * Fills a stage card from stageData[index]. It adds a title with offset shadow and the entry's
 * material, then either locked text with shadow and locked info, or a two-row, three-column grid
 * of six stars. Parts are spawned at world positions with a fixed z of -15 and then parented, so
 * later scaling of the card carries them. OnTap only writes a log line.
 */
using UnityEngine;

public class StageCard : MonoBehaviour
{
    public GameObject MenuStarObject;
    public GameObject TitleTextObject;
    public GameObject InfoTextObject;

    public StageData[] stageData;

    private MenuStar[] menuStars;

    /// <summary>
    /// The Y offsets are relative to the card's y, while subObjectZ is an absolute depth rather
    /// than an offset.
    /// </summary>
    private float titlePositionY = 218.0f;
    private float lockedTitlePositionY = 60.0f;
    private float lockedInfoPositionY = -60.0f;
    /// <summary>
    /// shadowOffset serves as both the shadow's extra depth and its 4-unit shift left and down.
    /// </summary>
    private float shadowOffset = 4.0f;

    private float menuStarOffsetX = 145.0f;
    private float menuStarTopY = 80.0f;
    private float menuStarBottomY = -110.0f;

    private float subObjectZ = -15.0f;

    public void Initialize(int index, bool isLocked)
    {
        // Text uses the card's x and y but the fixed z -15, whatever the card's own depth.
        TextMesh titleText = ((GameObject)Instantiate(TitleTextObject, new Vector3(transform.position.x,
                                                                                    transform.position.y + titlePositionY,
                                                                                    subObjectZ),
                                                      Quaternion.identity)).GetComponent<TextMesh>();
        titleText.transform.parent = transform;
        // index must be valid for stageData. StageSelect passes 0 to 5, so the array needs six
        // entries.
        titleText.text = stageData[index].cardTitle;

        TextMesh titleTextShadow = ((GameObject) Instantiate(TitleTextObject, new Vector3(transform.position.x,
                                                                                    transform.position.y + titlePositionY,
                                                                                     subObjectZ + shadowOffset),
                                                      Quaternion.identity)).GetComponent<TextMesh>();
        // The shadow ends 4 left, 4 down and at z -11, 4 greater than the title's.
        titleTextShadow.transform.position += Vector3.left * shadowOffset + Vector3.down * shadowOffset;
        titleTextShadow.text = "<color=#333>" + stageData[index].cardTitle + "</color>";
        titleTextShadow.transform.parent = transform;

        // Each card gets its own entry's material.
        renderer.material = stageData[index].cardMaterial;

        if (isLocked)
        {
            // Locked cards show Locked! with a shadow at y+60 and the entry's info text at y-60,
            // and build no stars.
            TextMesh lockedText = ((GameObject)Instantiate(TitleTextObject, new Vector3(transform.position.x,
                                                                                        transform.position.y + lockedTitlePositionY,
                                                                                        subObjectZ),
                                                          Quaternion.identity)).GetComponent<TextMesh>();
            lockedText.text = "Locked!";
            lockedText.transform.parent = transform;

            TextMesh lockedTextShadow = ((GameObject)Instantiate(TitleTextObject, new Vector3(transform.position.x,
                                                                                        transform.position.y + lockedTitlePositionY,
                                                                                        subObjectZ + shadowOffset),
                                                          Quaternion.identity)).GetComponent<TextMesh>();
            lockedTextShadow.transform.position += Vector3.left * shadowOffset + Vector3.down * shadowOffset;
            lockedTextShadow.text = "<color=#333>Locked!</color>";
            lockedTextShadow.transform.parent = transform;

            TextMesh lockedInfo = ((GameObject)Instantiate(InfoTextObject, new Vector3(transform.position.x,
                                                                                        transform.position.y + lockedInfoPositionY,
                                                                                        subObjectZ),
                                                          Quaternion.identity)).GetComponent<TextMesh>();
            lockedInfo.text = stageData[index].lockedInfo;
            lockedInfo.transform.parent = transform;
        }
        else
        {
            // The star grid uses columns at -145, 0 and +145 and rows at +80 and -110 from the
            // card centre.
            menuStars = new MenuStar[6];

            menuStars[0] = ((GameObject)Instantiate(MenuStarObject, transform.position +
                                                                    Vector3.left * menuStarOffsetX +
                                                                    Vector3.up * menuStarTopY, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[1] = ((GameObject)Instantiate(MenuStarObject, transform.position + 
                                                                    Vector3.up * menuStarTopY, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[2] = ((GameObject)Instantiate(MenuStarObject, transform.position +
                                                                    Vector3.right * menuStarOffsetX +
                                                                    Vector3.up * menuStarTopY, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[3] = ((GameObject)Instantiate(MenuStarObject, transform.position +
                                                                    Vector3.left * menuStarOffsetX +
                                                                    Vector3.up * menuStarBottomY, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[4] = ((GameObject)Instantiate(MenuStarObject, transform.position +
                                                                    Vector3.up * menuStarBottomY, Quaternion.identity)).GetComponent<MenuStar>();
            menuStars[5] = ((GameObject)Instantiate(MenuStarObject, transform.position +
                                                                    Vector3.right * menuStarOffsetX +
                                                                    Vector3.up * menuStarBottomY, Quaternion.identity)).GetComponent<MenuStar>();

            // Each star's z is forced to -15 before parenting, because the stars were spawned at
            // the card's depth.
            for (int i = 0; i < menuStars.Length; i++)
            {
                Vector3 position = menuStars[i].gameObject.transform.position;
                position = new Vector3(position.x, position.y, subObjectZ);
                menuStars[i].transform.position = position;
                menuStars[i].transform.parent = transform;
            }
        }
    }

    public void OnTap()
    {
        Debug.Log("Tapped!");
    }

    /// <summary>
    /// Serializable so stageData entries can be edited in the inspector, one per card index.
    /// </summary>
    [System.Serializable]
    public class StageData
    {
        public Material cardMaterial;
        public string cardTitle;
        public Color shadowColor;
        public string lockedInfo;
    }
}
