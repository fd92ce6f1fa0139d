namespace LightPenIII
{
    /// <summary>Values of ShapeFlag (1..5 are the drawing tool's shapes).</summary>
    public static class ShapeType
    {
        public const int None = 0;
    }
}
