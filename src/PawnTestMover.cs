using UnityEngine;

public class PawnTestMover : MonoBehaviour
{
    /// <summary> Reference to the pawn to be controlled by the keyboard/mouse </summary>
    public PawnController pawnController;
    public bool moveToMe;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButton(0)) {
            Vector3 mousePos = Input.mousePosition;
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(mousePos);

            if (Physics.Raycast(ray, out hit)) {
            }
        }

        if (moveToMe) {
            moveToMe = false;
        }
    }
}
