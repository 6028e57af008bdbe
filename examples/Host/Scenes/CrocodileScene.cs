namespace Host
{
    /// <summary>Crocodile's treatment scene.</summary>
    public static class CrocodileScene
    {
        public static void Build()
        {
        }
    }
}
