namespace Swift
{
    /// <summary>
    /// Scene, play mode and player types, as the numbers of ESceneType, EPveMoreType and EPvpType
    /// where those name them.
    /// </summary>
    public static class SwiftClass
    {
        public enum SceneType
        {
            Pve_One = ESceneType.E_PVE_ONE,
        }

        public enum PveMoreType
        {
            FieldBoss = EPveMoreType.E_PVE_MORE_FIELD_BOSS,
            Castle = EPveMoreType.E_PVE_MORE_CASTLE,
            CloneWar = 6,
            Sevenes = 7,
        }

        public enum PvpType
        {
            PvpSeven = EPvpType.E_PVP_SEVENPK,
            GangMeleeBattle = EPvpType.E_PVP_GANG_GVGPK,
            Convoy = EPvpType.E_PVP_CONVOY,
            SevenSoul = EPvpType.E_PVP_GHOST,
        }

        // Model types (ModelPlayer.Type) of the star and royal characters.
        public enum PlayerType
        {
            FightStarRes = 4,
            TheOneStarRes = 5,
            Prince = 6,
            Princess = 7,
        }
    }
}
