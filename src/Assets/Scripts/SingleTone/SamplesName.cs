namespace AudioManager
{
    /// <summary>
    /// Звуки инструментов, значение - индекс клипа в C_Audio
    /// </summary>
    public enum SamplesName
    {
        Sound_Drop = 9,
        Sound_Rotate = 10
    }
}
