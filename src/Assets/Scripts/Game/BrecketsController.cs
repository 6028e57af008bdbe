using GameCore.Managers;
using GameData;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// Класс, отвечающий за движение кусков зубов и отрисовывание между ними скобы
    /// Нужен при уровне "Ortodontis" и уже его наследниках
    /// </summary>
    public class BrecketsController
    {
        /// <summary>
        /// Six teeth per jaw leave five gaps, so brace i joins tooth i and tooth i+1.
        /// COUNT_OF_BRECKETS must stay one less than COUNT_OF_TEETH.
        /// </summary>
        private const int COUNT_OF_TEETH = 6;

        private const int COUNT_OF_BRECKETS = 5;

        /// <summary>
        /// Хранит состояние зубов (собраны ли)
        /// </summary>
        private bool[] _topTeeth;

        private bool[] _bottomTeeth;

        /// <summary>
        /// Таймер, нужный для отрисовывания скоб (с небольшой задержкой), а также для контроля 
        /// за вращением зубов
        /// </summary>
        private ITimerManager _timer;

        /// <summary>
        /// Блоки со скобой, в начале отключены
        /// </summary>
        private GameObject[] _topBreckets;

        private GameObject[] _bottomBreckets;

        /// <summary>
        /// Трансформы, чтобы двигаьть выбранные куски зуба
        /// </summary>
        private Transform[] _topTeethForRotation;

        private Transform[] _bottomTeethForRotation;

        /// <summary>
        /// Какой скорости должно отрисовываться и вращаться "что-то" (скоба или зуб)
        /// </summary>
        private float _speed = 3f;

        /// <summary>
        /// До какого масштаба "вырастает" линия скобы
        /// </summary>
        private Vector3 _lineScaling = new Vector3(1.5f, 1f, 1f);


        /// <summary>
        /// Needs the "Game" hierarchy in the scene and a registered timer manager when constructed.
        /// GameObject.Find returns null for a missing object, and the next access then throws.
        /// </summary>
        public BrecketsController()
        {
            _topTeeth = new bool[COUNT_OF_TEETH];
            _bottomTeeth = new bool[COUNT_OF_TEETH];
            _topBreckets = new GameObject[COUNT_OF_BRECKETS];
            _bottomBreckets = new GameObject[COUNT_OF_BRECKETS];
            _topTeethForRotation = new Transform[COUNT_OF_TEETH];
            _bottomTeethForRotation = new Transform[COUNT_OF_TEETH];
            _timer = GameApp.Game.Instance.GetManager<ITimerManager>();

            InitBracketsAndTeeth();
        }

        /// <summary>
        /// Braces and teeth are taken by child position, not by name. The first five children of
        /// Top and Bottom and the first six of Up and Down fix the indices, so reordering them in
        /// the scene changes which teeth a brace joins.
        /// </summary>
        private void InitBracketsAndTeeth()
        {
            Transform game = GameObject.Find("Game").transform;
            Transform jaw = game.Find("LargeCharacter/Head/Mouth/Brackets");
            Transform highJaw = jaw.transform.Find("Top");
            Transform lowJaw = jaw.transform.Find("Bottom");

            Transform mouth = game.Find("LargeCharacter/Head/Mouth/Open/Teeth");
            Transform topMouth = mouth.transform.Find("Up");
            Transform lowMouth = mouth.transform.Find("Down");

            // скобки взяты из иерархии Brackets
            for (int i = 0; i < COUNT_OF_BRECKETS; i++)
            {
                _topBreckets[i] = highJaw.GetChild(i).gameObject;
                _bottomBreckets[i] = lowJaw.GetChild(i).gameObject;
                // Every brace starts hidden. CreateConnection shows one only when both of its
                // neighbouring teeth are collected.
                highJaw.GetChild(i).gameObject.SetActive(false);
                lowJaw.GetChild(i).gameObject.SetActive(false);
            }
            // зубы берём не из Brackets, а из Teeth
            for (int i = 0; i < COUNT_OF_TEETH; i++)
            {
                _topTeethForRotation[i] = topMouth.GetChild(i);
                _bottomTeethForRotation[i] = lowMouth.GetChild(i);
            }
        }

        /// <summary>
        /// Обновляет состояние зубов
        /// </summary>
        /// <param name="numberOfTeeth">Номер зуба (номер группы)</param>
        /// <param name="isTop">Принадлежит ли зуб верхней челюсти</param>
        public void UpdateTeethStatus(int numberOfTeeth, bool isTop)
        {
            // numberOfTeeth must be 0 to 5, or the array access throws. Reporting the same tooth
            // twice keeps the flag true and reruns CheckConnection, and GrowConnection then skips
            // a line that is already growing.
            if (isTop)
            {
                _topTeeth[numberOfTeeth] = true;
                CheckConnection(numberOfTeeth, _topTeeth);
            }
            else
            {
                _bottomTeeth[numberOfTeeth] = true;
                CheckConnection(numberOfTeeth, _bottomTeeth);
            }
        }

        /// <summary>
        /// Формирует новое соединение на определённой челюсти
        /// </summary>
        /// <param name="numOfTeeth">Номер зуба в группе</param>
        /// <param name="teethPack">Состояния зубов челюсти</param>
        private void CheckConnection(int numOfTeeth, bool[] teethPack)
        {
            // One tooth can close two gaps at once. Collecting tooth 2 while 1 and 3 are set
            // creates brace 2 (teeth 2–3) and brace 1 (teeth 1–2).
            if (numOfTeeth + 1 < COUNT_OF_TEETH && teethPack[numOfTeeth + 1])
            {
                CreateConnection(numOfTeeth, teethPack);
            }
            if (numOfTeeth - 1 >= 0 && teethPack[numOfTeeth - 1])
            {
                CreateConnection(numOfTeeth - 1, teethPack);
            }
        }

        private void CreateConnection (int numberOfConnection, bool[] teethPack)
        {
            GameObject connection;
            object[] teethData = new object[2];

            // The jaw is chosen by array reference, not by contents, so callers must pass one of
            // the two field arrays.
            if(teethPack == _topTeeth)
            {
                connection = _topBreckets[numberOfConnection];
                connection.SetActive(true);
                teethData[0] = _topTeethForRotation[numberOfConnection];
                if (numberOfConnection + 1 <= COUNT_OF_TEETH)
                    teethData[1] = _topTeethForRotation[numberOfConnection + 1];
            }
            else
            {
                connection = _bottomBreckets[numberOfConnection];
                connection.SetActive(true);
                teethData[0] = _bottomTeethForRotation[numberOfConnection];
                if (numberOfConnection + 1 <= COUNT_OF_TEETH)
                    teethData[1] = _bottomTeethForRotation[numberOfConnection + 1];
            }
                GrowConnection(connection, teethData);
        }

        /// <summary>
        /// A line with x scale above zero counts as already growing, which stops repeated calls
        /// from stacking timers. The line must start at x scale 0 in the scene.
        /// </summary>
        private void GrowConnection(GameObject connection, object[] teethData)
        {
            Transform line = connection.transform.Find("Line");
            if (line.localScale.x > 0f) return;
            // All three timers repeat every 0.01 s and none is stopped here. GrowProcess stops
            // changing the line once it reaches its target, and RotateTeeth stops once the tooth
            // is within 3 degrees of upright.
            _timer.AddTimer(GrowProcess, new object[] { line }, 0.01f, true);
            if (teethData[0] != null)
            {
                _timer.AddTimer(RotateTeeth, new object[] { teethData[0] }, 0.01f, true);
            }
            if (teethData[1] != null)
            {
                _timer.AddTimer(RotateTeeth, new object[] { teethData[1] }, 0.01f, true);
            }
        }

        private void GrowProcess(object[] obj)
        {
            Transform line = obj[0] as Transform;
            // Each call moves the scale by at most Time.deltaTime × 3, e.g. 0.05 per call at 60
            // fps, so x reaches 1.5 after about 30 such calls.
            line.localScale = Vector3.MoveTowards(line.localScale, _lineScaling, Time.deltaTime * _speed);
        }

        /// <summary>
        /// Unity reports localEulerAngles.z in 0..360, so a tilt of −2° reads as 358. The check
        /// below treats anything within 3° of upright on either side as finished.
        /// </summary>
        public void RotateTeeth(object[] obj)
        {
            Transform teeth = obj[0] as Transform;
            if((teeth.localEulerAngles.z >= 0 && teeth.localEulerAngles.z <= 3f)
                || (teeth.localEulerAngles.z >= 357 && teeth.localEulerAngles.z <= 360))
            {
                return;
            }

            // ротация в левую сторону относительно координат, но на самом деле против часовой стрелки
            if(teeth.localEulerAngles.z >= 0f && teeth.localEulerAngles.z <= 100f)
            {
                // MoveTowards never overshoots its target, so each call turns by at most min(1°,
                // deltaTime × 30), e.g. 0.5° at 60 fps; x and y are pulled to 0. Tilts between 100
                // and 260 degrees fall through both branches and stay as they are.
                teeth.localEulerAngles = Vector3.MoveTowards(teeth.localEulerAngles,
                new Vector3(0f, 0f, teeth.localEulerAngles.z - 1f),
                Time.deltaTime * _speed * 10);
            }
            // ротация в правую сторону
            else if(teeth.localEulerAngles.z >= 260f)
            {
                // This side turns z up toward 360. Once z reaches 357, the early return above
                // stops it.
                if(teeth.localEulerAngles.z <= 360f)
                {
                    teeth.localEulerAngles = Vector3.MoveTowards(teeth.localEulerAngles,
                    new Vector3(0f, 0f, teeth.localEulerAngles.z + 1f),
                    Time.deltaTime * _speed * 10);
                }
            }
        }
    }
}
