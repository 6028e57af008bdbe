/*
 * Static store of positions shared across scenes: a fixed table of start and in-game positions for
 * each movable scene object, one extra Xray position, and a table of tool start positions that
 * tools fill in Start under fixed keys, as BorMachineComponent and DentClipComponent do with their
 * parent's local position. The static dictionaries keep their values across scene loads, and the
 * setters overwrite by key, so registering again after a reload replaces the old value. The
 * getters index the dictionaries directly, so a name that is not present throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameData
{
    /// <summary>
    /// Начальные и игровые позиции подвижных частей сцены и начальные позиции инструментов
    /// </summary>
    public static class PositionHolder
    {
        /// <summary>
        /// Позиции объектов, которые двигает GameObjectMover: [0] - начальная, [1] - игровая
        /// </summary>
        private static readonly Dictionary<string, Vector3[]> _gameObjectPositions = new Dictionary<string, Vector3[]>
        {
            { "Table_First", new[] { new Vector3(0f, -9f, 0f), new Vector3(0f, -3.6f, 0f) } },
            { "Table_Second", new[] { new Vector3(0f, -9f, 0f), new Vector3(0f, -3.6f, 0f) } },
            { "Table_Third", new[] { new Vector3(0f, -9f, 0f), new Vector3(0f, -3.6f, 0f) } },
            { "Table_Fourth", new[] { new Vector3(0f, -9f, 0f), new Vector3(0f, -3.6f, 0f) } },
            { "Bin", new[] { new Vector3(-11f, -1f, 0f), new Vector3(-7f, -1f, 0f) } },
            { "WaterAndAirTool", new[] { new Vector3(12f, 0f, 0f), new Vector3(6.5f, 0f, 0f) } },
            { "Xray", new[] { new Vector3(0f, 9f, 0f), new Vector3(0f, 2.5f, 0f) } },
            { "XrayScreen", new[] { new Vector3(-4.5f, 9f, 0f), new Vector3(-4.5f, 1.5f, 0f) } }
        };

        /// <summary>
        /// Extra Xray position returned by GetXrayWaitPosition, apart from Xray's start and game
        /// entries.
        /// </summary>
        private static readonly Vector3 _xrayWaitPosition = new Vector3(5.5f, 2.5f, 0f);

        /// <summary>
        /// Начальные позиции инструментов по имени объекта инструмента
        /// </summary>
        private static readonly Dictionary<string, Vector3> _toolPositions = new Dictionary<string, Vector3>();

        /// <summary>
        /// isStart true picks index 0 and false picks index 1; for example, ("Bin", false) gives
        /// (-7, -1, 0), and each table moves from y -9 to y -3.6, a rise of 5.4.
        /// </summary>
        public static Vector3 GetGameObjectPositions(string name, bool isStart)
        {
            return _gameObjectPositions[name][isStart ? 0 : 1];
        }

        public static Vector3 GetXrayWaitPosition()
        {
            return _xrayWaitPosition;
        }

        /// <summary>
        /// Works only after the matching setter has run, and the name must equal that setter's key
        /// exactly, as in "Ultraviolettool" or "AirToolDragger".
        /// </summary>
        public static Vector3 GetPositionByName(string name)
        {
            return _toolPositions[name];
        }

        /// <summary>
        /// Unlike the other setters, this one takes its key from the caller, so several brushes can
        /// store separate positions.
        /// </summary>
        public static void SetToothbrushPosition(string name, Vector3 position)
        {
            _toolPositions[name] = position;
        }

        public static void SetPincetPosition(Vector3 position)
        {
            _toolPositions["Pincet"] = position;
        }

        public static void SetZondPosition(Vector3 position)
        {
            _toolPositions["Zond"] = position;
        }

        public static void SetBormachinePosition(Vector3 position)
        {
            _toolPositions["Bormachine"] = position;
        }

        public static void SetPlombaToolStartPosition(Vector3 position)
        {
            _toolPositions["PlombaTool"] = position;
        }

        public static void SetLaserStartPosition(Vector3 position)
        {
            _toolPositions["LaserTool"] = position;
        }

        public static void SetAirToolPosition(Vector3 position)
        {
            _toolPositions["AirToolDragger"] = position;
        }

        public static void SetWaterToolStartPosition(Vector3 position)
        {
            _toolPositions["WaterTool"] = position;
        }

        public static void SetUltravioletToolStartPosition(Vector3 position)
        {
            _toolPositions["Ultraviolettool"] = position;
        }

        public static void SetStoneToolStartPosition(Vector3 position)
        {
            _toolPositions["StoneTool"] = position;
        }

        public static void SetSyringeToolStartPosition(Vector3 position)
        {
            _toolPositions["Syringe"] = position;
        }

        public static void SetKnifeToolStartPosition(Vector3 position)
        {
            _toolPositions["Knife"] = position;
        }

        public static void SetSprayToolStartPosition(Vector3 position)
        {
            _toolPositions["Spray"] = position;
        }

        public static void SetTamponToolStartPosition(Vector3 position)
        {
            _toolPositions["Tampon"] = position;
        }

        public static void SetDentClipPosition(Vector3 position)
        {
            _toolPositions["DentClip"] = position;
        }

        public static void SetGelBottlePosition(Vector3 position)
        {
            _toolPositions["GelBottle"] = position;
        }

        public static void SetPolishingMachineToolStartPosition(Vector3 position)
        {
            _toolPositions["PolishingMachine"] = position;
        }

        /// <summary>
        /// This key lives in _toolPositions, apart from the "XrayScreen" entry of
        /// _gameObjectPositions; the two tables never share values.
        /// </summary>
        public static void SetXRayScreenToolStartPosition(Vector3 position)
        {
            _toolPositions["XrayScreen"] = position;
        }
    }
}
