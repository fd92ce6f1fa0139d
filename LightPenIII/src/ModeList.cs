namespace LightPenIII
{
    /// <summary>Mode numbers of the editor bar's tools (CurrentMode).</summary>
    public enum ModeList
    {
        RemoveObject = 10,
        LargeEditBar = 11,
        SelectObject = 13,
        RotateObject = 14
    }
}
