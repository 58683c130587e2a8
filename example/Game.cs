// Plays the engine's part: builds the loading scene and the farm scene as the scripts look them up,
// runs the frames, and hands the commands typed on standard input to the scene as clicks.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The plots' tags: the crop names that the host sends for ids 1 to 9.
    /// </summary>
    public static readonly string[] crops = { "白菜", "番茄", "南瓜", "萝卜", "玉米", "茄子", "西瓜", "葡萄", "草莓" };
    static GameObject root;

    /// <summary>
    /// dotnet run --project example -- [HOST_STATE_FILE] [AVATAR_URL]
    /// </summary>
    public static void Main(string[] args)
    {
        play(args.ElementAtOrDefault(0), args.ElementAtOrDefault(1));
        string line;
        while ((line = Console.ReadLine()) != null) command(line);
    }

    /// <summary>
    /// Starts the game and runs frames until the farm scene is up, then one more for the host's
    /// first answers.
    /// </summary>
    public static void play(string hostStateFile, string avatarUrl)
    {
        start(hostStateFile, avatarUrl);
        for (int n = 0; n < 100 && GameObject.Find("Form_land") == null; n++) Engine.frame();
        Engine.frame();
    }

    /// <summary>
    /// Puts the host activity in reach (none without a state file, as in the editor) and builds
    /// the loading scene, whose LoadIngGame loads FramGame.
    /// </summary>
    public static void start(string hostStateFile, string avatarUrl)
    {
        Engine.reset();
        UnityPlayer.currentActivity = hostStateFile == null ? null : new HostActivity(hostStateFile);
        SceneManager.builders["FramGame"] = () => buildFarm(avatarUrl);
        root = new GameObject("Loading");
        wire(root.AddComponent<LoadIngGame>());
    }

    /// <summary>
    /// OBJECT METHOD [INT] clicks that object, "wait SECONDS" runs that span, "show" prints the
    /// screen; a frame runs after a click or show.
    /// </summary>
    public static void command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        GameObject target = GameObject.Find(words[0]);
        if (words[0] == "show") show(root, "");
        else if (target == null) Console.WriteLine("no active object " + words[0]);
        else if (words.Length > 2) target.SendMessage(words[1], int.Parse(words[2]));
        else target.SendMessage(words[1]);
        Engine.frame();
    }

    /// <summary>
    /// Prints each active object under obj with what it shows.
    /// </summary>
    static void show(GameObject obj, string indent)
    {
        if (!obj.activeSelf) return;
        string line = indent + obj.name;
        if (obj.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (obj.GetComponent<Image>() is Image image) line += " fill " + image.fillAmount;
        if (obj.GetComponent<RawImage>() is RawImage raw) line += " texture " + (raw.texture == null ? "none" : raw.texture.data.Length + " bytes");
        if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += " sprite " + sprite.sprite?.name;
        if (obj.GetComponent<Toggle>() is Toggle toggle) line += toggle.isOn ? " on" : " off";
        Console.WriteLine(line);
        foreach (Transform child in obj.transform) show(child.gameObject, indent + "  ");
    }

    static GameObject child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        return obj;
    }

    /// <summary>
    /// Gives each object field of the script that is still empty a child named after the field,
    /// holding that component where the field is one.
    /// </summary>
    static void wire(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.GetValue(script) != null) continue;
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, child(script.gameObject, field.Name));
            else if (field.FieldType.IsSubclassOf(typeof(Component))) field.SetValue(script, child(script.gameObject, field.Name).AddComponent(field.FieldType));
        }
    }

    /// <summary>
    /// The farm scene under one root: header, plots, dialogs and navigation.
    /// </summary>
    static void buildFarm(string avatarUrl)
    {
        root = new GameObject("FramGame");
        TitleControl title = child(root, "TitleView").AddComponent<TitleControl>();
        title.url = avatarUrl;
        wire(title);

        FarmControl farm = child(root, "Form_land").AddComponent<FarmControl>();
        farm.cloudSpeedAnim = GameObject.template("cloudSpeedAnim");
        wire(farm);
        for (int i = 0; i < crops.Length; i++)
        {
            GameObject plot = child(farm.gameObject, "land" + (i + 1));
            plot.tag = crops[i];
            LandControl land = plot.AddComponent<LandControl>();
            land.acceleratedWaterObj = GameObject.template("acceleratedWaterObj");
            land.paiziView = child(plot, "paiziView");
            land.unLock_priceTv = child(land.paiziView, "unLock_priceTv").AddComponent<Text>();
            land.unLock_nameTv = child(land.paiziView, "unLock_nameTv").AddComponent<Text>();
            wire(land);
            seed seeds = plot.AddComponent<seed>();
            seeds.spriteCompent = land.seedView.AddComponent<SpriteRenderer>();
            seeds.Sprites = Enumerable.Range(0, 9).Select(n => new seed.SeedSprite { seedType = (seed.SeedType)n, seedsprite = new Sprite { name = ((seed.SeedType)n).ToString() } }).ToArray();
            RipeFruit fruit = plot.AddComponent<RipeFruit>();
            fruit.spriteCompent = land.pipe_fruit.AddComponent<SpriteRenderer>();
            fruit.Sprites = Enumerable.Range(0, 9).Select(n => new RipeFruit.RipeFruitSprite { seedType = (RipeFruit.SeedType)n, fruitsprite = new Sprite { name = ((RipeFruit.SeedType)n).ToString() } }).ToArray();
        }

        DialogControl dialog = child(root, "dialog").AddComponent<DialogControl>();
        dialog.dialog = child(dialog.gameObject, "overlay");
        dialog.cloud_speed = child(dialog.gameObject, "cloud_speed");
        dialog.cloudSpeedNumTv = child(dialog.cloud_speed, "cloudSpeedNumTv").AddComponent<Text>();
        wire(dialog);
        foreach (FieldInfo field in typeof(DialogControl).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            ((GameObject)field.GetValue(dialog)).SetActive(false);
        }
        for (int tab = 1; tab <= 2; tab++)
        {
            GameObject wareTab = child(dialog.homeWare, "tab" + tab);
            wareTab.AddComponent<HomeWareControl>();
            wareTab.AddComponent<Toggle>().isOn = tab == 1;
        }

        child(root, "nav").AddComponent<UnityToAndroid>();
    }
}
