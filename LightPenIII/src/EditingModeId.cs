namespace LightPenIII
{
    /// <summary>Mode numbers of the pens, eraser and editor (CurrentMode); the pen names are also
    /// stored in InkCanvasStatus.CurrentPenColor.</summary>
    public enum EditingModeId
    {
        RedPen = 2,
        GreenPen = 3,
        BluePen = 4,
        MarkerPen = 5,
        CustomPen = 6,
        EraseByPoint = 10,
        EditMode = 11
    }
}
