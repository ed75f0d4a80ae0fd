public class ConvoyMgr {}
