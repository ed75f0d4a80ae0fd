/*
 * Runs PlatformAnalyse over XML written inline and reads the results back through the shared
 * PlatformSDKConfig instance. Each test passes its document to the Analyse helper, which first
 * clears the parser's run-once flag. The tests then check the typed getters, the static lkPayType
 * and the BillingIndex_<money> keys that the BillingIndex JSON produces.
 */
using System.Reflection;
using System.Text;
using Xunit;

public class CoreTests
{
    // PlatformAnalyse reads the document only once per run; each test starts it afresh. Settings
    // stand one a line, as in platformConfig.xml.
    private static bool Analyse(string xml)
    {
        // If isInit were not cleared, the second test's document would not be read at all, so the
        // flag is reset before every parse; the text goes in as UTF-8 bytes because Analyse takes
        // raw bytes.
        typeof(PlatformAnalyse).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        return new PlatformAnalyse().Analyse(Encoding.UTF8.GetBytes(xml));
    }

    [Fact]
    public void PlatformConfigFillsTheSettingsTheTypedSwitchesAndTheBillingIndexes()
    {
        // Booleans accept both true and 1. lkPayType 2 is read back as SDK_PAY_Type_Normal from a
        // static field, not through a getter.
        Analyse("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<platformconfig>\n"
            + "<IsNeedInitReceiver>true</IsNeedInitReceiver>\n"
            + "<IsDefaultAuth>1</IsDefaultAuth>\n"
            + "<EnterGameTriggerPostion>0</EnterGameTriggerPostion>\n"
            + "<lkPayType>2</lkPayType>\n"
            + "<BillingIndex>[{\"money\":6,\"index\":\"2\"},{\"money\":30},{\"money\":\"68\",\"index\":5}]</BillingIndex>\n"
            + "</platformconfig>");

        PlatformSDKConfig config = PlatformSDKConfig.SharedInstance();
        Assert.True(config.GetBoolConfig(PlatformSDKConfig.IsNeedInitReceiver, false));
        Assert.True(config.GetBoolConfig(PlatformSDKConfig.IsDefaultAuth, false));
        Assert.Equal(0, config.GetIntConfig(PlatformSDKConfig.EnterGameTriggerPostion));
        Assert.Equal(SDKPayType.SDK_PAY_Type_Normal, PlatformSDKConfig.lkPayType);
        // Each billing entry that has an index becomes a key named BillingIndex_ plus its money,
        // whether the values are numbers or strings: 6 with "2" gives BillingIndex_6 = 2, and "68"
        // with 5 gives BillingIndex_68 = 5.
        Assert.Equal("2", config.GetStringConfig(PlatformSDKConfig.BillingIndex + "_6", string.Empty));
        Assert.Equal("5", config.GetStringConfig(PlatformSDKConfig.BillingIndex + "_68", string.Empty));
        // An entry without an index adds no key.
        Assert.Equal("none", config.GetStringConfig(PlatformSDKConfig.BillingIndex + "_30", "none"));
    }

    [Fact]
    public void BillingThatIsNotJsonLeavesTheOtherSettingsRead()
    {
        // The JSON is cut off before its closing brackets, so it adds no key, but
        // WaitingSecBeforeLogin after it is still read as 3.
        Analyse("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<platformconfig>\n"
            + "<BillingIndex>[{\"money\":12,\"index\":1</BillingIndex>\n"
            + "<WaitingSecBeforeLogin>3</WaitingSecBeforeLogin>\n"
            + "</platformconfig>");

        PlatformSDKConfig config = PlatformSDKConfig.SharedInstance();
        Assert.Equal("none", config.GetStringConfig(PlatformSDKConfig.BillingIndex + "_12", "none"));
        Assert.Equal(3, config.GetIntConfig(PlatformSDKConfig.WaitingSecBeforeLogin, 0));
    }
}
