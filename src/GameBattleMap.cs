public class GameBattleMap {}
