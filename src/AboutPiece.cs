/*
 * Shows a help card for a chess piece and its OK button. Awake creates an OK button that enters
 * from the bottom and links it to this card, marks the card for removal after its exit, and finds
 * the BoardCamera. ShowHelpForChessPiece then points that camera at the piece and adds text chosen
 * by piece type. ButtonOKTapped, reached through a broadcast, returns the camera to the game view.
 */
using UnityEngine;

public class AboutPiece : MonoBehaviour {

    public GameObject ButtonOK;
    public GameObject DialogText;

    BoardCamera boardCamera;

    public AboutPiece()
    {
    }

    public void Awake()
    {
        // Each card gets its own new OK button, set up to enter from the bottom before it is
        // linked to this card.
        ButtonOK button = ((GameObject)Object.Instantiate(ButtonOK)).GetComponent<ButtonOK>();
        button.gameObject.GetComponent<AnimatedMenuItem>().entranceStyle = EntranceStyle.FromBottom;
        button.gameObject.GetComponent<AnimatedMenuItem>().moveTime = 0.3f;
        button.gameObject.GetComponent<AnimatedMenuItem>().waitTime = 0.1f;
		button.SetParentObject(this.gameObject);

        GetComponent<AnimatedMenuItem>().DestroyAfterExit = true;

        boardCamera = GameObject.Find("BoardCamera").GetComponent<BoardCamera>();
    }

    public void ShowHelpForChessPiece(ChessPiece piece)
    {
        //Move TO the piece, smoothly, look at it.
        boardCamera.MoveToVectorOverTime(piece.transform.position, 0.0f);
        boardCamera.AutoRotate();

        // The switch has no default, so a piece type without a case shows no text at all.
        switch (piece.pieceType)
        {
            case PieceType.Bishop:
                ShowText("THE BISHOP");
                break;
            case PieceType.King:
                ShowText("THE KING\n\nThe King can move one space\nin any direction.\n\nYou lose if he is captured!");
                break;
            case PieceType.Knight:
                ShowText("THE KNIGHT");
                break;
            case PieceType.Pawn:
                ShowText("THE PAWN\n\nThe Pawn can only move forward\none space at a time.\n\nIt captures forward diagonally.\n\nIt can move two spaces forward\non its first move.");
                break;
            case PieceType.Queen:
                ShowText("THE QUEEN");
                break;
            case PieceType.Rook:
                ShowText("THE ROOK");
                break;
            case PieceType.Boss:
                ShowText("Boss Piece! Hmm!");
                break;
        }

    }

    void ShowText(string text)
    {
        //Show dialog text with this as a parent.
        TextMesh mesh = ((GameObject)Object.Instantiate(DialogText, this.transform.position, this.transform.rotation)).GetComponent<TextMesh>();
        // The text is moved one unit along its own negative z, offset from the card face, before
        // it is parented.
        mesh.transform.Translate(Vector3.back);
        // As a child of the card, the text moves with the card and is destroyed with it.
        mesh.transform.parent = this.transform;
        // The colour tag wraps the whole string, so every line split by an embedded newline
        // renders black.
        mesh.text = "<color=black>" + text + "</color>";
    }

    public void ButtonOKTapped()
    {
        //Return to other camera
        boardCamera.SnapToGameCamera();
    }
}
