namespace Host
{
    /// <summary>Lion's treatment scene.</summary>
    public static class LionScene
    {
        public static void Build()
        {
        }
    }
}
