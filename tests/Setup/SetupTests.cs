/*
 * Drives the set-up phase end to end. Each test builds a level for a day with StartLevel, presses
 * item buttons through Place, and reads UI texts, tagged objects and PlayerPrefs. A second
 * StartLevel in the same test starts again from what the first left behind, which is how the
 * tutorial, the saved setup and its charge are checked across restarts. The expected budgets fit
 * two tokens a day, capped at 200: day 1 gives 2, day 3 gives 6, day 5 gives 10 and day 11 gives
 * 22.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SetupTests : SetupScene
{
    [Fact]
    public void J9_Level_start_shows_tokens_costs_unlocks_weapons_and_the_tutorial_once()
    {
        StartLevel(5);
        Assert.Equal("10", TextOf("Power_Txt"));
        foreach (var it in Items)
        {
            Assert.Equal(it.cost.ToString(), TextOf(it.name + "Btn/Cost"));
            Assert.Equal("0/" + it.max, TextOf(it.name + "Btn/Count"));
            // Only an item whose unlock round lies past day 5 keeps its Unlock_ badge: StickyMine
            // (round 10) has one, while Mine (1) and TripWire (5) have none.
            Assert.Equal(it.round > 5, GameObject.Find(it.name + "Btn/Unlock_" + it.name) != null);
        }
        var unlocked = GameObject.Find("UnlockedFrame");
        Assert.Equal(Center, unlocked.transform.position);
        Assert.Equal("TRIP WIRE", TextOf("UnlockedFrame/UnlockedItem_Txt"));
        Assert.Equal("ItemPos_2", GameObject.Find("SniperWeap").transform.parent.name);
        Assert.Equal("Sniper", TextOf("WeapName_Txt"));
        string[] slots = { "SniperWeap", "AssaultWeap", "RocketWeap", "BigboyWeap", "HGWeap" }, ammo = { "20", "50", "10", "10", "---" };
        // This loop starts at 1 because the sniper at index 0 sits under ItemPos_2, not an
        // ItemPlace_ slot; the ammo loop covers all five.
        for (int i = 1; i < 5; i++) Assert.Equal("ItemPlace_" + i, GameObject.Find(slots[i]).transform.parent.name);
        for (int i = 0; i < 5; i++) Assert.Equal(ammo[i], TextOf("SAmmo" + i));
        Assert.Equal(Center, GameObject.Find("TutorialFrame").transform.position);

        // Restarting on the same day hides the tutorial and leaves the unlock frame off centre, so
        // both are shown only the first time.
        StartLevel(5);
        Assert.Equal(Hidden, GameObject.Find("TutorialFrame").transform.position);
        Assert.NotEqual(Center, GameObject.Find("UnlockedFrame").transform.position);
        Assert.Null(GameObject.Find("TripWireBtn/Unlock_TripWire"));
    }

    [Fact]
    public void J10_Place_puts_the_selected_item_at_the_drop_point_and_spends_its_cost()
    {
        StartLevel(1);
        Place("Mine");
        var mine = Assert.Single(Placed("Mine"));
        Assert.Equal(DropAt, mine.transform.position);
        Assert.Equal("RigidObj", mine.transform.parent.name);
        // Day 1 gives 2 tokens and a Mine costs 2, so the budget reads "0"; the PowerUsed notice
        // is gone within 25 frames.
        Assert.Equal("0", TextOf("Power_Txt"));
        Assert.Equal("1/10", TextOf("MineBtn/Count"));
        Assert.NotNull(GameObject.Find("PowerUsed"));
        Frames(25);
        Assert.Null(GameObject.Find("PowerUsed"));
    }

    [Fact]
    public void J10_Every_one_of_the_14_items_can_be_placed()
    {
        StartLevel(300);
        foreach (var it in Items)
        {
            Place(it.name);
            Assert.Single(Placed(it.name));
            Assert.Equal("1/" + it.max, TextOf(it.name + "Btn/Count"));
        }
        // Day 300 passes every unlock round and reaches the 200-token cap; the fourteen costs add
        // to 92, so "108" remains.
        Assert.Equal((200 - Items.Sum(i => i.cost)).ToString(), TextOf("Power_Txt"));
    }

    [Fact]
    public void Items_Place_refuses_locked_unaffordable_and_over_the_limit_items()
    {
        // Day 11 gives 22 tokens; Gas unlocks at round 15, so it is refused and its round is
        // named.
        StartLevel(11);
        Place("Gas");
        Assert.Equal("Unlock: Round 15", TextOf("Info_Txt"));
        Assert.Empty(Placed("Gas"));

        // The eleventh Mine passes the limit of 10; ten Mines at 2 spend 20 of the 22 tokens,
        // leaving 2.
        for (int i = 0; i < 11; i++) Place("Mine");
        Assert.Equal("MINE: Limit exceeded", TextOf("Info_Txt"));
        Assert.Equal(10, Placed("Mine").Length);
        Assert.Equal("2", TextOf("Power_Txt"));

        // StickyMine is unlocked at round 10 but costs 4, more than the 2 left.
        Place("StickyMine");
        Assert.Equal("NOT ENOUGH TOKENS", TextOf("Info_Txt"));
        Assert.Empty(Placed("StickyMine"));
        Assert.NotNull(GameObject.Find("OutOfPower"));
        Frames(55);
        Assert.Null(GameObject.Find("OutOfPower"));
    }

    [Fact]
    public void Tokens_are_capped_at_200_and_show_MAX_when_all_are_spent()
    {
        StartLevel(101);
        Assert.Equal("200", TextOf("Power_Txt"));
        StartLevel(300);
        // Ten Blasters and ten RoadBlocks at 10 each spend all 200 tokens, and an empty budget
        // reads "MAX" rather than "0".
        for (int i = 0; i < 10; i++) { Place("Blaster"); Place("RoadBlock"); }
        Assert.Equal("MAX", TextOf("Power_Txt"));
    }

    [Fact]
    public void J11_Remove_mode_takes_back_a_touched_item_and_refunds_it()
    {
        // The remove button is moved to (50, 0, 0) so the selector's jump onto it can be checked.
        StartLevel(2, m => m["Remove_Btn"].transform.position = new Vector3(50, 0, 0));
        Place("Mine");
        var mine = Placed("Mine")[0];
        var player = GameObject.Find("Player");
        player.SendMessage("OnTriggerEnter", mine.GetComponent<Collider>());
        Frames(1);
        // Unity's == reports a destroyed object as null, so this shows that a touch in place mode
        // left the Mine in place.
        Assert.True(mine != null);

        Inv.PlaceRemove();
        Assert.Equal("Remove", Inv.placeRemove_State);
        Assert.Equal(new Vector3(50, 0, 0), GameObject.Find("PlaceRemoveSelect").transform.position);
        player.SendMessage("OnTriggerEnter", mine.GetComponent<Collider>());
        // The removal refunds the Mine: day 2's 4 tokens, less 2, plus 2 back; the Mine itself is
        // gone only after a frame.
        Assert.Equal("4", TextOf("Power_Txt"));
        Assert.Equal("0/10", TextOf("MineBtn/Count"));
        Frames(1);
        Assert.True(mine == null);

        Inv.PlaceRemove();
        Assert.Equal("Place", Inv.placeRemove_State);
        Assert.Equal(Vector3.zero, GameObject.Find("PlaceRemoveSelect").transform.position);
    }

    [Fact]
    public void J12_Saved_setup_is_rebuilt_and_charged_at_the_next_start()
    {
        StartLevel(3);
        Place("Mine");
        Placed("Mine")[0].transform.position = new Vector3(7, 0, 2);
        Press("SaveSetup_Btn", Ask.ShowAskFrame);
        Assert.Equal("Save Defence Setup?", TextOf("Ask_txt"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Center, GameObject.Find("AskFrame").transform.position);
        Ask.Yes_Pressed();
        Assert.Equal("SAVED SETUP", TextOf("Info_Txt"));
        Assert.Equal(1f, Time.timeScale);

        StartLevel(3);
        // The restart rebuilds the saved Mine at its moved spot and charges it: 6 − 2 = 4.
        var mine = Assert.Single(Placed("Mine"));
        Assert.Equal(new Vector3(7, 0, 2), mine.transform.position);
        Assert.Equal("4", TextOf("Power_Txt"));
        Assert.Equal("1/10", TextOf("MineBtn/Count"));

        PlayerPrefs.SetInt("ma", 40); // an edited save that the day's 6 tokens cannot pay for
        PlayerPrefs.Save();
        StartLevel(3);
        // An unaffordable save is dropped: nothing is placed, all 6 tokens remain and both keys
        // are deleted.
        Assert.Empty(Placed("Mine"));
        Assert.Equal(("6", "0/10"), (TextOf("Power_Txt"), TextOf("MineBtn/Count")));
        Assert.False(PlayerPrefs.HasKey("ma") || PlayerPrefs.HasKey("mp0"));
    }

    [Fact]
    public void Save_and_reload_keep_every_kind_where_it_was_and_charge_its_cost()
    {
        StartLevel(300);
        for (int i = 0; i < Items.Length; i++)
        {
            Place(Items[i].name);
            Placed(Items[i].name)[0].transform.position = new Vector3(i, 0, 10);
        }
        Inv.Save_SetUp();

        StartLevel(300);
        for (int i = 0; i < Items.Length; i++)
            Assert.Equal(new Vector3(i, 0, 10), Assert.Single(Placed(Items[i].name)).transform.position);
        Assert.Equal((200 - Items.Sum(i => i.cost)).ToString(), TextOf("Power_Txt"));
        Assert.NotNull(GameObject.Find("DetonBtn"));
    }

    [Fact]
    public void J13_Clear_removes_every_placed_item_and_restores_the_budget()
    {
        StartLevel(3);
        Place("Mine");
        Place("Mine");
        Inv.Save_SetUp();
        Press("ClearSetup_Btn", Ask.ShowAskFrame);
        Assert.Equal("Clear Defence Setup?", TextOf("Ask_txt"));
        Assert.Equal(0f, Time.timeScale);
        Ask.Yes_Pressed();
        Assert.Equal("CLEARED SETUP", TextOf("Info_Txt"));
        // Clearing refunds both Mines (2 + 4 = 6) and deletes "ma" at once, while the Mines
        // themselves go a frame later.
        Assert.Equal("6", TextOf("Power_Txt"));
        Assert.Equal("0/10", TextOf("MineBtn/Count"));
        Assert.False(PlayerPrefs.HasKey("ma"));
        Frames(1);
        Assert.Empty(Placed("Mine"));
    }

    [Fact]
    public void J14_Item_description_opens_the_guide_on_the_selected_item()
    {
        StartLevel(5);
        Place("TripWire");
        Inv.ShowItem_Description();
        var guide = GameObject.Find("GuideFrame").transform;
        // The guide shows only page 6 of its eleven for the selected TripWire, and the game is
        // paused.
        for (int p = 1; p <= 11; p++) Assert.Equal(p == 6, guide.Find("Guide_" + p).gameObject.activeSelf);
        Assert.Equal("TRIP WIRE", TextOf("ItemName_txt"));
        Assert.Equal("*Wide explosion on enemy.", TextOf("ItemDesc_txt"));
        Assert.Equal("ItDesc_TripWire", GameObject.Find("Item_Image").GetComponent<Image>().sprite.name);
        Assert.Equal(0f, Time.timeScale);
    }
}
