public class ChallengeBossMgr {}
