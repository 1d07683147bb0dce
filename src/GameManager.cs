using UnityEngine;

/// <summary>
/// The hub the level's HUD calls. The aim, fire and zoom work stands in the scene's MouseLook
/// (InputController), and each call here is passed on to it. Kept across loads like the other
/// singletons; SwitchScreenScript destroys it on every load, and the references below are looked
/// up again in each scene when not set.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    HudScript _hudScript;
    FPSController _fpsController;
    MouseLook _inputController;
    DragRecognizer _drag;

    public HudScript hudScript
    {
        get { if (_hudScript == null) _hudScript = FindObjectOfType<HudScript>(); return _hudScript; }
        set { _hudScript = value; }
    }

    public FPSController fpsController
    {
        get { if (_fpsController == null) _fpsController = FindObjectOfType<FPSController>(); return _fpsController; }
        set { _fpsController = value; }
    }

    /// <summary>
    /// The scene's MouseLook: the camera that takes the drag, fire and zoom input.
    /// </summary>
    public MouseLook InputController
    {
        get { if (_inputController == null) _inputController = FindObjectOfType<MouseLook>(); return _inputController; }
        set { _inputController = value; }
    }

    /// <summary>
    /// The drag that turns the camera, MouseLook's own unless set.
    /// </summary>
    public DragRecognizer drag
    {
        get { if (_drag == null && InputController != null) _drag = InputController.drag; return _drag; }
        set { _drag = value; }
    }

    public bool MovementTutorialOverride
    {
        get { return InputController.MovementTutorialOverride; }
        set { InputController.MovementTutorialOverride = value; }
    }

    public void OnBeginPressed()
    {
        InputController.OnBeginPressed();
    }

    /// <summary>
    /// One tap of the fire button: a shot, or a reload once the clip is empty. Held fire (onDown,
    /// onUp) follows the same rules: nothing while paused or while the kill shot has the camera.
    /// </summary>
    public void Shoot()
    {
        if (Methods.isPaused() || InputController.isMovementDisabled) return;
        InputController.OnTap();
    }

    /// <summary>
    /// Called by HudScript.Zoom once the HUD has toggled Constants.isZoomed. The HUD's ToggleZoom
    /// already reaches MouseLook through HideGun both ways (zoom-in after its 0.4 s delay), so
    /// nothing is left to do here.
    /// </summary>
    public void Zoom()
    {
    }

    /// <summary>
    /// Brings the gun and camera in line with the HUD's zoom: scoped, the gun goes out of view
    /// (ZoomIn does nothing when already zoomed); unscoped, the gun and the plain view return.
    /// </summary>
    public void HideGun()
    {
        if (Constants.isZoomed)
            InputController.ZoomIn();
        else
            InputController.setPlayerAndGunPositionInZoomOutMode();
    }

    /// <summary>
    /// While the zoom handle is held, a drag moves the handle (and so the zoom level) instead of
    /// turning the camera.
    /// </summary>
    public void OnZoomDown()
    {
        InputController.isZoomSlider = true;
        if (InputController.scopeSlider) InputController.scopeSlider.ButtonDown();
    }

    public void OnZoomUp()
    {
        InputController.isZoomSlider = false;
        if (InputController.scopeSlider) InputController.scopeSlider.ButtonUp();
    }

    public Vector2 GetDragAxis()
    {
        return InputController.GetDragAxis();
    }

    public float getMissionCompleteTime()
    {
        return InputController.getMissionCompleteTime();
    }

    public float getBulletsFired()
    {
        return InputController.getTotalBulletsFired();
    }

    public void setMissionEndTime()
    {
        InputController.setMissionEndTime();
    }
}
