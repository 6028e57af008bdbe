using System.Collections.Generic;

namespace GameCore.Managers
{
    /// <summary>
    /// Состояние приложения: менеджеры своей сцены
    /// </summary>
    public interface IAppState
    {
        /// <summary>
        /// Returns new manager instances on every call.
        /// </summary>
        List<IManager> CreateManagers();
    }
}
