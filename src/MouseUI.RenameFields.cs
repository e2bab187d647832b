    /*
     * Rename input fields call these handlers: a mouse-down records the clicked field on the
     * DetectionPanel's MouseUI and turns off keyboard camera control, and endEdit turns it back
     * on, so typing a name doesn't move the camera.
     */
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;
    public partial class MouseUI : MonoBehaviour,
                                   IPointerDownHandler,
                                   IPointerUpHandler
        {
            public void editLetterMouseDown() {
                UnityEngine.MonoBehaviour.print("mouse down on letter rename");
                // Stored on the DetectionPanel's MouseUI rather than this one, so the panel holds
                // the field being edited.
                DetectionPanel.GetComponent<MouseUI>().mainInputFieldLetter = gameObject;
                (gameObject.GetComponent<InputField>().placeholder).GetComponent<Text>().text = "New letter";
                // Stays false until endEdit runs.
                ManagerCamera.canKeyboardCamera = false;
                UnityEngine.MonoBehaviour.print("camera false");
            }

            public void editShipMouseDown() {
                UnityEngine.MonoBehaviour.print("mouse down on ship rename");
                DetectionPanel.GetComponent<MouseUI>().mainInputFieldShip = gameObject;
                (gameObject.GetComponent<InputField>().placeholder).GetComponent<Text>().text = "somethingFGD";
                ManagerCamera.canKeyboardCamera = false;
                UnityEngine.MonoBehaviour.print("camera false");
            }

            public void endEdit() {
                // Undoes the block set by either mouse-down handler.
                ManagerCamera.canKeyboardCamera = true;
                UnityEngine.MonoBehaviour.print("camera true");
            }
    }
