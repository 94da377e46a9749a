/*
 * Checks three small helpers: the level-time formatter, a JSON array written by arrayToJson and
 * read back by getJsonArray, and the steering choice stored by Save and returned by the static
 * Load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BasicsTests : EngineTest
{
    [Fact]
    public void FormatLevelTimeGivesMinutesAndSeconds()
    {
        // 125 s is 2 min 5 s, each field padded to two digits; 6000 s is 100 minutes, so the
        // minutes grow past two digits.
        Assert.Equal("02:05", MessageFormatter.FormatLevelTime(125));
        Assert.Equal("100:00", MessageFormatter.FormatLevelTime(6000));
    }

    [System.Serializable]
    public class Entry
    {
        public string packageId;
        public int version;
    }

    [Fact]
    public void JsonArrayRoundTrip()
    {
        string json = JsonHelper.arrayToJson(new[] { new Entry { packageId = "a", version = 2 }, new Entry { packageId = "b" } });
        // Only the text from the first '[' to the last ']' is handed back, and the second Entry's
        // version stays 0 and goes unchecked.
        Entry[] back = JsonHelper.getJsonArray<Entry>(json.Substring(json.IndexOf('['), json.LastIndexOf(']') - json.IndexOf('[') + 1));
        Assert.Equal(new[] { "a", "b" }, new[] { back[0].packageId, back[1].packageId });
        Assert.Equal(2, back[0].version);
    }

    [Fact]
    public void SteeringOptionSavesAndLoadsTheToggledOption()
    {
        var option = Make<UISteeringOption>("options");
        option.toggles = new[]
        {
            new UISteeringOption.OptionToggle { toggle = Make<Toggle>("tilt"), option = UISteeringOption.Option.TILTING },
            new UISteeringOption.OptionToggle { toggle = Make<Toggle>("arrows"), option = UISteeringOption.Option.ARROWS },
        };
        option.toggles[1].toggle.isOn = true;
        option.Save();
        Assert.Equal(UISteeringOption.Option.ARROWS, UISteeringOption.Load());
    }
}
