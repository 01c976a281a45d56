/*
 * Lays out six stage cards in a three-column, two-row grid around a fixed centre. Spacing is the
 * prefab's width plus a sixteenth, scaled by screen height, and every card is initialized locked
 * with its own index.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour
{
    public GameObject StageCardObject;

    private StageCard[] stageCards;

    private void Awake()
    {
        // For a prefab x scale of 320 the margin is 20 and the buffer 340. At scale 0.5 that
        // becomes 170, putting the cards at x 230, 400 and 570 and y 385 and 215.
        float spriteMargin = StageCardObject.transform.localScale.x / 16.0f;
        float spriteBuffer = StageCardObject.transform.localScale.x + spriteMargin;

        float scale = 1.0f;

        // The height thresholds match ScenarioSelect: up to 800 gives 0.5, 1600 and up gives 1.5.
        if (Screen.height <= 800)
        {
            scale = 0.5f;
        }

        if (Screen.height >= 1600)
        {
            scale = 1.5f;
        }

        spriteBuffer *= scale;

        Vector3 basePosition = new Vector3(400.0f, 300.0f, -10.0f);

        stageCards = new StageCard[6];
        
        // Rows sit half a buffer above and below the centre, so the row gap equals the column gap.
        stageCards[0] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition + (Vector3.left * spriteBuffer) +
                                                 (Vector3.up * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();
        stageCards[1] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition +
                                                 (Vector3.up * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();
        stageCards[2] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition + (Vector3.right * spriteBuffer) +
                                                 (Vector3.up * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();

        stageCards[3] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition + (Vector3.left * spriteBuffer) +
                                                 (Vector3.down * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();
        stageCards[4] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition +
                                                 (Vector3.down * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();
        stageCards[5] = ((GameObject)Instantiate(StageCardObject,
                                                 basePosition + (Vector3.right * spriteBuffer) +
                                                 (Vector3.down * spriteBuffer * 0.5f),
                                                 Quaternion.identity)).GetComponent<StageCard>();

        for (int i = 0; i < stageCards.Length; i++)
        {
            // Initialize runs before scaling, so each card's parented parts are built at unscaled
            // offsets and then scaled with the card. Every card here is locked, so no stars are
            // built.
            stageCards[i].Initialize(i, true);
            stageCards[i].transform.localScale *= scale;
        }
    }
}
