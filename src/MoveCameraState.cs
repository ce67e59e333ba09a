/// <summary>
/// Where the camera is in following a shot: waiting for the ball to pass the next basket, rising
/// with it, or settling back down.
/// </summary>
public enum MoveCameraState
{
    wait,
    UP,
    Down
}
