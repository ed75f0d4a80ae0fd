public class ZodiacAvatar {}
