using UnityEngine.InputSystem;

/// <summary>
/// The action map Controls. Unity generates this class from the input actions asset; here it is written by hand.
/// </summary>
public class RocketActionControls
{
    public ControlsActions Controls = new ControlsActions();

    public void Enable()
    {
        foreach (InputAction action in Controls.All) { action.Enable(); }
    }

    public void Disable()
    {
        foreach (InputAction action in Controls.All) { action.Disable(); }
    }

    public class ControlsActions
    {
        public InputAction BoostUp = new InputAction("space");
        public InputAction Roll = new InputAction("d", "a");
        public InputAction QuitGame = new InputAction("escape");
        public InputAction DebugKeyNextLevel = new InputAction("l");
        public InputAction[] All => new[] { BoostUp, Roll, QuitGame, DebugKeyNextLevel };
    }
}
