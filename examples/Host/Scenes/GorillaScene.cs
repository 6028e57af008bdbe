namespace Host
{
    /// <summary>Gorilla's treatment scene.</summary>
    public static class GorillaScene
    {
        public static void Build()
        {
        }
    }
}
