// Stand-in for Unity's scene files (not Unity's code): Artifact_Selection_Scene, Boss_Battle and
// Victory Scene.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the artifact-choice screen: a selection component with an ad offer, one description
    /// popup kept under the prefabs root, and four artifact buttons that each open that popup.
    /// </summary>
    static void ArtifactScene()
    {
        var prefabs = Prefabs();
        var canvas = Obj("Canvas");
        var manager = DungeonManager(canvas, prefabs);
        var selectionObj = Obj("ArtifactSelection", canvas.transform);
        var selection = ArtifactSelection(selectionObj, manager, canvas);
        Label("ChooseTitle", selectionObj.transform, "Choose an artifact");
        selection.Button_Ad = Label("AdOffer", selectionObj.transform, "Watch an ad for one more artifact").gameObject;

        // A single description object is shared, and every artifact display's Artifact_Description
        // points at it.
        var descriptionObj = Obj("ArtifactDescription", prefabs);
        var description = descriptionObj.AddComponent<Artifact_Description>();
        descriptionObj.AddComponent<AudioSource>();
        description.Artifact_Image = Img("DescriptionImage", descriptionObj.transform);
        description.Name = Label("DescriptionName", descriptionObj.transform);
        description.Description = Label("DescriptionText", descriptionObj.transform);
        description.Confirm_Choice = Btn("Confirm", descriptionObj.transform, description, "Button_Pressed");
        description.ConfirmButton = description.Confirm_Choice.gameObject;
        description.Exit = Btn("Exit", descriptionObj.transform, description, "Close_Item");
        description.ConfirmSound = new AudioClip { name = "Confirm", length = 1 };

        // Range(1, 4) yields 1 to 4, giving Artifact1 to Artifact4, which are assigned below in
        // that order to Artifact_1 to Artifact_4.
        var displays = Enumerable.Range(1, 4).Select(i =>
        {
            // The button is made without a handler because its target, the display component, can
            // only be added once the button exists; the click is wired on the next lines.
            var button = Btn("Artifact" + i, selectionObj.transform, null, null);
            var display = button.gameObject.AddComponent<Artifact_Display>();
            button.onClick.AddPersistentListener(display, "Open_Description");
            display.Image_Disp = Img("ArtifactImage", button.transform);
            display.Name = Label("ArtifactName", button.transform);
            display.Artifact_Description = descriptionObj;
            return button.gameObject;
        }).ToArray();
        selection.Artifact_1 = displays[0];
        selection.Artifact_2 = displays[1];
        selection.Artifact_3 = displays[2];
        selection.Artifact_4 = displays[3];
    }

    static void BossBattle()
    {
        // World supplies the prefab root, the virtual camera, the canvas and the manager; its
        // fifth value is not used here.
        var (prefabs, vcam, canvas, manager, _) = World();

        // The boss: child 0 its drawn figure
        var bossObj = Obj("Boss");
        bossObj.transform.position = new Vector3(0, 2.5f, 0.5f);
        // Creating the figure before anything else is parented to the boss makes it child 0, as
        // the note above requires.
        Obj<Animator>("BossFigure", bossObj.transform);
        var boss = bossObj.AddComponent<Initialize_Boss>();
        boss.Boss_Name = Label("BossName", canvas.transform);
        boss.Boss_HP_Slider = SliderObj("BossHP", canvas.transform);
        boss.Boss_HP_Juice = SliderObj("BossHPJuice", canvas.transform);
        // The juice slider's component starts disabled, while the main HP slider keeps its default
        // state.
        boss.Boss_HP_Juice.enabled = false;
        boss.Boss_HP = Label("BossHealth", canvas.transform);
        boss.BombParticle = Obj<ParticleSystem>("BombParticle", prefabs);
        boss.CamCMV = vcam;
        // The manager keeps a reference to the boss component, and the player's movement gets the
        // boss object further down.
        manager.BossRef = boss;

        // The player: child 0 the zone that catches the finger, child 1 the drawn figure
        var player = Obj("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, -1.55f, -0.1f);
        // A gravity scale of zero keeps the rigidbody from falling, so the player stays where
        // touches move it.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();
        // The touch zone is the first object parented to the player, which keeps it at child 0 as
        // the note above requires.
        var zone = Obj<BoxCollider2D>("TouchSoftZone", player.transform);
        zone.tag = "TouchSoftZone";
        zone.size = new Vector2(3, 3);
        zone.transform.localPosition = new Vector3(0, 0, 0.05f);
        var init = player.AddComponent<InitializePlayer>();
        init.Floor_Mana_Ref = manager;
        init.PlayerCharacters = PlayerFigures(prefabs);
        init.HideKey = Obj("KeyIcon", canvas.transform, false);
        var movement = player.AddComponent<Player_Movement>();
        movement.Player = player;
        movement.Main_Camera = global::UnityEngine.Camera.main;
        movement.Boss_Ref = bossObj;
        movement.CamCMV = vcam;
        movement.Difficulty = 2;
        movement.Lance_Spawn_Rate = 1;
        movement.Speed = 2;
        // Two scene-root objects are created to act as parents for targets and for lances.
        movement.Parent_Targets = Obj("Targets");
        movement.Lance_Parent = Obj("Lances");

        // Target and Lance are templates kept under the prefabs root, each with a sprite, a
        // collider and its script, and the movement component holds both.
        var target = Obj("Target", prefabs);
        target.tag = "Target";
        target.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Target");
        target.AddComponent<CircleCollider2D>().radius = 0.4f;
        target.AddComponent<Targets_Script>();
        movement.Targets = target;

        var lance = Obj("Lance", prefabs);
        lance.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Lance");
        lance.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1.2f);
        lance.AddComponent<Lance_Script>();
        movement.Lance = lance;
    }

    static void VictoryScene()
    {
        var canvas = Obj("Canvas");
        var manager = Manager(canvas);

        Label("VictoryTitle", canvas.transform, "Victory!");
        // ToArray copies the rewards loaded at this moment, so a later reload of Assets does not
        // change this scene's pool.
        var loot = Obj<BossLoot>("BossLoot", canvas.transform);
        loot.Possible_Rewards = Assets.Rewards.ToArray();
        // Five reward slots, Reward1 to Reward5, each get physics, audio, a material per rarity
        // and a Take button that calls PickUpItem on the slot.
        loot.Rewards_Images = Enumerable.Range(1, 5).Select(i =>
        {
            var rewardObj = Obj("Reward" + i, canvas.transform);
            rewardObj.AddComponent<Rigidbody2D>();
            rewardObj.AddComponent<AudioSource>();
            var reward = rewardObj.AddComponent<Rewards_Image>();
            reward.FloorMana_Ref = manager;
            reward.BossLootRef = loot;
            reward.Rare_Material = new Material { name = "Rare" };
            reward.Epic_Material = new Material { name = "Epic" };
            reward.Legendary_Material = new Material { name = "Legendary" };
            reward.Sound = new AudioClip { name = "Pickup" };
            reward.Glow = Img("Glow", rewardObj.transform);
            reward.Take_Button = Btn("Take" + i, rewardObj.transform, reward, "PickUpItem").gameObject;
            // The reward picture is the Image on the Take button's own object, so the button and
            // the shown reward are one graphic.
            reward.Reward_Image = reward.Take_Button.GetComponent<Image>();
            // Every slot gets the same stops of 300 and 100.
            reward.High_Stop = 300;
            reward.Low_Stop = 100;
            return reward;
        }).ToArray();
        Btn("EndDungeon", canvas.transform, manager, "EndofDungeon");
    }
}
