namespace LightPenIII
{
    /// <summary>Tray-icon mode numbers of the main toolbar's buttons (CurrentMode).</summary>
    public enum EditingMode
    {
        Cursor = 0,
        RedPen = 2,
        GreenPen = 3,
        BluePen = 4,
        MarkerPen = 5,
        JellyPen = 6
    }
}
