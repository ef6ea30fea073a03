using UnityEngine;

public class OnKeyboardEvent : ActionTrigger {

    public enum InputType {AnyKey, AnyKeyDown, KeyDown, Key};

    /*
     * Determina o tipo de input
     */
    public InputType inputType;

    /*
     * 
     * Determina o tipo do botao a ser monitorado
     * caso inputType seja KeyDown ou Key
     */
    public KeyCode keyCode;

    // Update is called once per frame
    void Update() {

        switch ( inputType ) {
            
            case InputType.AnyKey:
                if ( Input.anyKey ) {
                    DoAction();
                }
            break;

            case InputType.AnyKeyDown:
                if ( Input.anyKeyDown ) {
                    DoAction();
                }
            break;

            case InputType.KeyDown:
                if ( Input.GetKeyDown( keyCode ) ) {
                    DoAction();
                }
            break;

            case InputType.Key:
                if ( Input.GetKey( keyCode ) ) {
                    DoAction();
                }
            break;

            default:
            break;
        }

    }
}
