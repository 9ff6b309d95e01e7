namespace Client
{
    /// <summary>
    /// What the camera is following in the shot; None once a stone is launched.
    /// </summary>
    public static class CameraMove
    {
        public static ShootState ShootState;
    }
}
