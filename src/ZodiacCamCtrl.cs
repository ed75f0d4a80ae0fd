public class ZodiacCamCtrl {}
