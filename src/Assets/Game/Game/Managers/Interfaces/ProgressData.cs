namespace GameCore.Managers
{
    /// <summary>
    /// Шаг прогресса: иконка инструмента и количество действий до следующего шага
    /// </summary>
    public class ProgressData
    {
        public string IconPath { get; private set; }

        public int Goal { get; private set; }

        /// <summary>
        /// Both values are fixed here, because the setters are private.
        /// </summary>
        public ProgressData(string iconPath, int goal)
        {
            IconPath = iconPath;
            Goal = goal;
        }
    }
}
