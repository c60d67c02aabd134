/*
 * Checks the game's data layer. It covers localized lookups and their fallback text, misc settings
 * read from XML, and how a LocalizedString combines an item's scale, offset and hidden flag with a
 * global item. It also covers what happens when a data file is absent, and the XML save and load
 * round trip. Tests that need their own files point Engine.DataPath at SaveDir and write the XML
 * there before building the objects that read it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void MenuLabelsAreLocalizedAndMiscDataIsRead()
    {
        Load("MainMenu");
        Assert.Equal("Dungeon", Find<Text>("Title").text);
        // An unknown localization key gives a fixed text naming the key, not null.
        Assert.Equal("Localization not found. Key: nope", Languages.Instance.GetLocalizedValue("nope"));
        Assert.Equal("2", DataProvider.Misc.GetValue("splashTime"));

        // An unknown misc key gives null and records an error that names the key.
        Assert.Null(DataProvider.Misc.GetValue("nope"));
        Assert.Contains("Misc: Value not found. Key: nope", Engine.Errors);
    }

    [Fact]
    public void LabelsTakeTheItemsScaleAndOffsetTimesTheGlobalOnes()
    {
        Engine.DataPath = Path.Combine(SaveDir, "Assets");
        Directory.CreateDirectory(Engine.DataPath + "/Resources/Localization");
        // _Global holds the multiplier applied to every item; item k doubles the font size,
        // stretches x by 3, moves y by 1 and is hidden.
        File.WriteAllText(Engine.DataPath + "/Resources/Localization/Languages.xml", @"<LanguageDataPool><items>
            <Item><key>_Global</key><value/><fontSizeMult>0.5</fontSizeMult></Item>
            <Item><key>k</key><value>Hi</value><fontSizeMult>2</fontSizeMult><xScale>3</xScale><yOffset>1</yOffset><hidden>true</hidden></Item>
            </items></LanguageDataPool>");
        var label = Build(() => { var go = new GameObject("L", typeof(Languages), typeof(Text), typeof(LocalizedString)); go.GetComponent<LocalizedString>().key = "k"; return go.GetComponent<Text>(); });
        // Switching the object off and on puts the label through being enabled again before the
        // checks.
        label.gameObject.SetActive(false);
        label.gameObject.SetActive(true);

        Assert.Equal("Hi", label.text);
        Assert.False(label.enabled);
        // The multiplier is 2 × 0.5 = 1, giving scale (3 × 1, 1, 1); the y offset stays 1 and is
        // not scaled.
        Assert.Equal(new Vector3(3, 1, 1), label.transform.localScale);
        Assert.Equal(new Vector3(0, 1, 0), label.transform.localPosition);

        File.WriteAllText(Engine.DataPath + "/Resources/Localization/Languages.xml", @"<LanguageDataPool><items>
            <Item><key>k</key><value>Ho</value><fontSizeMult>2</fontSizeMult><xScale>3</xScale><yOffset>1</yOffset></Item>
            </items></LanguageDataPool>");
        // The reread file has no _Global, so the multiplier is 2 alone: scale becomes (6, 2, 1)
        // and the offset is still 1.
        Languages.Instance.RefreshLocalization();
        Assert.Equal("Ho", label.text);
        Assert.Equal(new Vector3(6, 2, 1), label.transform.localScale);
        Assert.Equal(new Vector3(0, 1, 0), label.transform.localPosition);
    }

    [Fact]
    public void AMissingDataFileIsLoggedAndLeavesNoData()
    {
        // Nothing is written under SaveDir here, so the language file is missing and every lookup
        // falls back to the not-found text.
        Engine.DataPath = SaveDir;
        Build(() => new GameObject("Languages", typeof(Languages)));
        Assert.Contains(Logs, l => l.StartsWith("Language file could not be found"));
        Assert.Equal("Localization not found. Key: menu.title", Languages.Instance.GetLocalizedValue("menu.title"));

        var misc = XMLFileLoader.Create("Misc", "/nowhere/", "Misc.xml");
        Assert.Contains(Logs, l => l.StartsWith("Misc: XMLFileLoader's file could not be found"));
        Assert.Null(misc.GetValue("splashTime"));
        Assert.Contains("Misc: Value not found. Key: splashTime", Engine.Errors);
    }

    [Fact]
    public void MiscLoaderReadsItsFolder()
    {
        var loader = Build(() => { var l = new GameObject("MiscLoader").AddComponent<MiscLoader>(); l.Dir = "/Resources/Misc/"; return l; });
        Assert.Equal("Splashes", loader.GetLocalizedValue("splashDir"));
        Assert.Null(loader.GetLocalizedValue("nope"));
    }

    [Fact]
    public void SaveLoadXmlWritesTheSceneAndReadsItBack()
    {
        Engine.DataPath = SaveDir;
        Directory.CreateDirectory(SaveDir);
        new GameObject("SaveLoad", typeof(SaveLoadXML));
        new GameObject("Box").transform.position = new Vector3(1, 2, 3);
        Engine.Frame();

        // Loading before any save finds no file; this is only logged, and the empty Engine.Errors
        // at the end shows no error was raised.
        Engine.ClickGUI("Load");
        Assert.Contains(Logs, l => l.StartsWith("Files does not exist"));

        Engine.ClickGUI("Save");
        // The save lists each object by name and each position axis separately, so Box at z 3
        // appears as posz 3.
        string xml = File.ReadAllText(SaveDir + "/SaveData.xml");
        Assert.Contains("<Name>Box</Name>", xml);
        Assert.Contains("<posz>3</posz>", xml);

        // Reading the file back reports two items and records no error.
        Engine.ClickGUI("Load");
        Assert.Contains("File Read with item count: 2", Logs);
        Assert.Empty(Engine.Errors);
    }
}
