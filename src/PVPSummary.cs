public class PVPSummary {}
