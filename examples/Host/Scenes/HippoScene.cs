namespace Host
{
    /// <summary>Hippo's treatment scene.</summary>
    public static class HippoScene
    {
        public static void Build()
        {
        }
    }
}
