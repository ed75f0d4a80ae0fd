public class BarrierArrow {}
