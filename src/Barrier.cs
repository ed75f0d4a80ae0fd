public class Barrier {}
