namespace GameData.Enumerators
{
    /// <summary>
    /// Сцены игры: имя значения совпадает с именем сцены
    /// </summary>
    public enum GameScene
    {
        _0_MAIN_MENU,
        _1_CHOOSE_LEVEL,
        CROCODILE_SCENE,
        HIPPO_SCENE,
        LION_SCENE,
        GORILLA_SCENE
    }

    /// <summary>
    /// Игровые фазы лечения
    /// </summary>
    public enum GamePhases
    {
        TOOTH_BRUSH,
        PINCET,
        ZOND,
        AIR,
        BORMACHINE,
        GEL,
        LASER,
        MAKE_TEETH_WHITE,
        CLEANING_STONES,
        RENTGEN,
        INJECTION,
        SCALPEL,
        COTTON,
        SCAR_CURE,
        DENT_CLIP,
        SETTING_TOOTH,
        COVERING_CREAM,
        POLISHING,
        BRECKETS_SET
    }

    /// <summary>
    /// Типы заболеваний, по которым считается прогресс игрока
    /// </summary>
    public enum TypeOfDisease
    {
        DIRT,
        RABBISH,
        CARIES_PART_1,
        CARIES_PART_2,
        CARIES_PART_3,
        CARIES_PART_4,
        AIR_TOOL,
        WATER_TOOL,
        WHITING,
        STONES,
        PHLUS_SCAN,
        SYRINGE,
        CUTTING,
        TAMPON_ACTION,
        SCAR,
        TEETH_PULLING,
        IMPLANT_SETTING,
        CRACK_CREAMING,
        POLISHING,
        BRECKETS
    }

    /// <summary>
    /// Пациенты, в порядке кнопок выбора животного
    /// </summary>
    public enum AnimalTypes
    {
        CROCODILE,
        LION,
        GIPPO,
        GORILLA
    }

    /// <summary>
    /// Тип зуба: новый зуб встаёт только в лунку своего типа (значение задаётся в сцене)
    /// </summary>
    public enum TypeOfTooth
    {
    }

    /// <summary>
    /// Звуки лечения, значение - индекс клипа в C_Audio
    /// </summary>
    public enum Sounds
    {
        LECHENIE_2 = 20
    }
}
