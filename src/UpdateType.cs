/// <summary>
/// Names a frame callback; the scenes set TargetFollow to LateUpdate with it.
/// </summary>
public enum UpdateType
{
    Update,
    FixedUpdate,
    LateUpdate
}
