/*
 * Draws a centred exit-confirmation image with a yes and a no button through Unity's
 * immediate-mode GUI, and raises one of two events when a button is clicked. The class is not a
 * MonoBehaviour, so its owner must call OnGUI from its own OnGUI every frame, subscribe to both
 * events, and toggle visibility with Show and Hide.
 */
using UnityEngine;

public class ConfirmationExitDialog {
    public delegate void OnClickEvent ();

    private GUISkin button_yes;
    private GUISkin button_no;
    private Texture2D dialog;
    public bool isShown = false;
    private Rect rect;

    public ConfirmationExitDialog () {
        this.dialog = (Texture2D)Resources.Load ("Dialogs/Dialog_Exit", typeof (Texture2D));

        this.button_yes = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Yes", typeof (GUISkin));
        this.button_no = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_No", typeof (GUISkin));

        // The rect is fixed at construction for the screen size at that moment. For example, if
        // Utils.getX(dialog.width) is 400 on a 1000-pixel-wide screen, x = 1000/2 - 400/2 = 300.
        this.rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2,
                              Utils.getX (dialog.width), Utils.getY (dialog.height));
    }

    public event OnClickEvent Exit_Button_Yes_OnClick;
    public event OnClickEvent Exit_Button_No_OnClick;

    public void Show () {
        this.isShown = true;
    }

    public void Hide () {
        this.isShown = false;
    }

    public void OnGUI () {
        // Unity draws lower GUI.depth values on top, so depth 1 places this dialog beneath any GUI
        // drawn at depth 0.
        GUI.depth = 1;

        if (this.isShown) {
            GUI.DrawTexture (rect, dialog);
            GUI.skin = this.button_yes;

            // Button positions are fixed design coordinates scaled through Utils, not offsets from
            // rect, and the button's size comes from the yes skin's active background texture.
            if (GUI.Button (new Rect (Utils.getX (240), Utils.getY (300), Utils.getX (this.button_yes.button.active.background.width),
                                     Utils.getY (this.button_yes.button.active.background.height)), ""))
                                     this.Exit_Button_Yes_OnClick ();

            GUI.skin = this.button_no;

            if (GUI.Button (new Rect (Utils.getX (430), Utils.getY (300), Utils.getX (this.button_yes.button.active.background.width),
                                      Utils.getY (this.button_yes.button.active.background.height)), ""))
                                      this.Exit_Button_No_OnClick ();
        }
    }
}
