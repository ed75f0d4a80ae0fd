public class EffectsAndTitle {}
