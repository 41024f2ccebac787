// The scenes, built in code: each holds only the objects its scripts look up, by the names, tags,
// paths and components they use. Public fields that a scene would fill (textures, skins, clips,
// sprites) get blank placeholders named after the field.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class Host
{
    /// <summary>
    /// Scene numbers 0 to 3 have fixed names and every higher one is a level: 4 gives Level 1, and
    /// 17 gives Level 14.
    /// </summary>
    string Build(int n)
    {
        string name = n == 0 ? "Main Menu" : n == 1 ? "Level Selection Scene" : n == 2 ? "Car Selection Scene" : n == 3 ? "Store Scene" : "Level " + (n - 3);
        print("Scene " + n + ": " + name);
        // Each scene starts with a camera tagged MainCamera at z -10, the one Camera.main returns.
        Camera camera = Add<Camera>(Obj("Main Camera", 0, 0, -10, tag: "MainCamera"));
        if (n == 0) MainMenu();
        else if (n == 1) Add<AudioSource>(Add<LevelSelectionSceneScript>(Obj("LevelSelection")).gameObject);
        else if (n == 2) CarSelection();
        else if (n == 3) Add<AudioSource>(Add<StoreScript>(Obj("Store")).gameObject);
        else
        {
            // In levels the camera is renamed hcamera and moved to x 100, where the HUD objects
            // sit; at 100 pixels a unit, Gas at x 103 is 300 pixels right of the screen centre.
            camera.gameObject.name = "hcamera";
            camera.transform.position = new Vector3(100, 0, -10);
            Level(n);
        }
        return name;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        // Parenting comes before the position, so x, y and z are local to the parent; the active
        // flag is set last.
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    // Adds a component and fills its empty public asset fields with placeholders.
    static T Add<T>(GameObject g) where T : Component
    {
        T c = g.AddComponent<T>();
        // Only public fields that are still null are filled. The asset types are tried in order
        // and the first one the field's type can hold wins, so a field typed Texture gets a
        // Texture2D; the asset is named after the field.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
            foreach (Type asset in new[] { typeof(Texture2D), typeof(GUISkin), typeof(AudioClip), typeof(Sprite) })
                if (f.FieldType.IsAssignableFrom(asset)) { f.SetValue(c, Resources.Load(f.Name, asset)); break; }
        return c;
    }

    static BoxCollider Box(GameObject g, float size = 1, float sx = 0, float sy = 0, float sz = 0)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        // A positive sx picks separate sizes; otherwise the box is a cube: Box(g, 0, 400, 1, 400)
        // is 400 by 1 by 400, Box(g) is 1 on each side, and Box(g, 0.6f) is 0.6 on each side.
        box.size = sx > 0 ? new Vector3(sx, sy, sz) : Vector3.one * size;
        return box;
    }

    static GameObject Sprite(string name, float x, float y, string tag = "Untagged")
    {
        GameObject g = Obj(name, x, y, 0, tag: tag);
        // The sprite asset is named after the object.
        g.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
        return g;
    }

    void MainMenu()
    {
        Add<AudioSource>(Add<MainMenuSceneScript>(Obj("MainMenu")).gameObject);
        string[] buttons = { "PlayButton", "FeedbackButton", "MoreButton", "TopappsButton", "StoreButton" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Play sits above the centre; the other four form a row at y -1.6, at x -2.25, -0.75,
            // 0.75 and 2.25.
            GameObject b = i == 0 ? Sprite(buttons[i], 0, 0.5f) : Sprite(buttons[i], -3.75f + 1.5f * i, -1.6f);
            Add<Button>(b);
            Add<MultiresolutionObject>(b);
        }
        Add<AudioSource>(Add<Forever>(Obj("Music")).gameObject);
        Add<ChartBoostDontDel>(Obj("ChartBoostDontDel"));
    }

    void CarSelection()
    {
        CarSelectionSceneScript script = Add<CarSelectionSceneScript>(Obj("CarSelection"));
        Add<AudioSource>(script.gameObject);
        // car1 to car4, each with a CarRotationScript, fill the script's cars array in that order.
        script.cars = Enumerable.Range(1, 4).Select(i => Add<CarRotationScript>(Obj("car" + i)).gameObject).ToArray();
        Add<Timer>(Obj("Timer"));
        script.texture_loading = Obj("loading", active: false);
        script.texture_loading2 = Obj("loading2");
        // Three children are made so that GetChild(2), the third, exists to take the TextMesh.
        for (int i = 0; i < 3; i++) Obj("loading2 part" + i, parent: script.texture_loading2);
        script.texture_loading2.transform.GetChild(2).gameObject.AddComponent<TextMesh>();
        Add<CarSelectionSceneMultiresolution>(Add<GUITexture>(Obj("bg1", tag: "bg1")).gameObject);
    }

    void Level(int n)
    {
        // One object carries the gameplay script, the camera follow and the parking controller
        // together.
        GameObject gamePlay = Obj("GamePlay", 0, 5, -10, tag: "GamePlay");
        GamePlayScript gamePlayScript = Add<GamePlayScript>(gamePlay);
        Add<SmoothFollow>(gamePlay);
        ParkingController parking = Add<ParkingController>(gamePlay);
        Add<GUITexture>(Obj("Label", -1, 0.9f));
        gamePlayScript.loading = Obj("loading", 1, 0, active: false);

        // The HUD, in front of hcamera: pedals at the bottom right, the buttons on the left.
        Box(Obj("Gas", 103, -1.5f), 0.15f);
        Box(Obj("Break", 102, -1.5f), 0.08f);
        Add<Animation>(Box(Obj("Gearlevel", 101, -0.6f), 0.6f).gameObject);
        Obj("Gear_Base", 101, -1.2f);
        Obj("gear", 101, -0.9f);
        Box(Sprite("startani", 99, -1.6f, "startani"), 0.6f);
        GameObject camSwitch = Sprite("CameraSwitch", 98, 1.2f);
        Box(camSwitch, 0.6f);
        Add<AudioSource>(camSwitch);
        Add<CameraSwitchScript>(camSwitch);
        Add<Mybutton>(Obj("Mybutton"));

        // Terrain and Ground are flat 400 by 400 slabs; the top of Terrain is at y -0.5 and the
        // top of Ground is at -1.5.
        Box(Obj("Terrain", 0, -1, 0, tag: "Terrain"), 0, 400, 1, 400);
        Box(Obj("Ground", 0, -1.6f, 0, tag: "ground"), 0, 400, 0.2f, 400);
        GameObject coinBox = Obj("CoinBox", 5, 0, 10);
        Add<Animation>(coinBox);
        // The coin is a unit box at CoinBox's own position, since Obj with a parent and no
        // coordinates places it at local 0.
        Add<CoinScript>(Box(Obj("Coin", parent: coinBox)).gameObject);

        GameObject cars = Obj("Cars");
        // Scene 14 and up, which is Level 11 onward, uses the digger loader and the truckb
        // carrier.
        bool digger = n >= 14;
        GameObject carrier = Truck(digger ? "truckb" : "truck", cars, 10, "Untagged");
        // The loading truck, tagged Cars, stands at x 0 and the carrier 10 units to its right; its
        // Detection gets the carrier and the camera switch button.
        Detection loader = Truck("truck1", cars, 0, "Cars").GetComponent<Detection>();
        loader.carrierTruck = carrier;
        loader.buttonCamChange = camSwitch;
        string suffix = digger ? "b" : "";
        // Parking2 is made but not put in parkingArray; the array holds Parking3 at z 40 and
        // Parking at z 60, and only Parking2 and Parking3 take the b suffix in digger levels.
        Box(Obj("Parking2" + suffix, 0, -0.4f, 20), 0, 3, 0.2f, 5);
        parking.parkingArray = new[] { Box(Obj("Parking3" + suffix, 0, -0.4f, 40), 0, 3, 0.2f, 5).transform, Box(Obj("Parking", 10, -0.4f, 60), 0, 3, 0.2f, 5).transform };

        if (digger)
        {
            // Digger levels give the loader an animated arm and dirt objects, a dirt pile 20 units
            // ahead, and a body collider and load object on the carrier, whose transform is also
            // tankbLoader.
            loader.diggerArm = Add<Animation>(Obj("diggerArm", 0, 1, 2, loader.gameObject)).transform;
            loader.diggerDirt = Obj("diggerDirt", 0, 1, 3, loader.gameObject, active: false).transform;
            loader.dirtParticles = Obj("dirtParticles", 0, 1, 3, loader.gameObject).transform;
            loader.dirtPileCollider = Box(Obj("dirtPileCollider", -5, 0, 20)).transform;
            loader.tankbBodyCollider = Box(Obj("tankbBodyCollider", 0, 0.5f, 0, carrier), 0, 2, 0.8f, 3).transform;
            loader.tankbLoadDirt = Obj("tankbLoadDirt", 0, 1, 0, carrier, active: false).transform;
            loader.tankbLoader = carrier.transform;
        }
        else
        {
            // Truck levels give the loader an animated arm named pviotArm, a camera target at its
            // own origin, and a barrel that serves as both the scene barrel and barrelPrefab.
            Transform arm = Add<Animation>(Obj("pviotArm", 0, 1, 2, loader.gameObject)).transform;
            loader.truck1 = loader.transform;
            loader.truck1Aram = arm;
            loader.cameraTarget = Obj("TruckTarget", 0, 0, 0, loader.gameObject).transform;
            loader.changeTruck = carrier.transform;
            GameObject barrel = Obj("Barrel", -5, 0, 0, tag: "barrel");
            Box(barrel);
            barrel.AddComponent<Rigidbody>();
            Add<BarrelScript>(barrel);
            loader.barrel = barrel.transform;
            loader.barrelPrefab = barrel;
            // The carrier's body box sits 0.5 above the carrier's origin.
            Box(Obj("body", 0, 0.5f, 0, carrier), 0, 2, 0.8f, 3);
        }
        // A second camera rides inside the loader; its tag is innerCamera, so Camera.main still
        // picks the scene camera.
        Obj("innerCamera", 0, 1, 1.5f, loader.gameObject, "innerCamera").AddComponent<Camera>();
    }

    // A truck as the levels hold it: six wheels, two front discs, six tyres, the steering wheel,
    // Detection, a body and a roof that tells a roll-over.
    static GameObject Truck(string name, GameObject cars, float x, string tag)
    {
        // The truck stands 0.5 above its parent Cars object and takes the given tag.
        GameObject truck = Obj(name, x, 0.5f, 0, cars, tag);
        truck.AddComponent<Rigidbody>();
        Box(truck, 0, 2, 1.5f, 5);
        // The roof is a 2 by 0.2 by 4 box 1.2 above the truck, tagged Collider2.
        Box(Obj("roof", 0, 1.2f, 0, truck, "Collider2"), 0, 2, 0.2f, 4);
        CarController car = Add<CarController>(truck);
        // wheel0 to wheel5 each carry a WheelCollider; the discs and tyres are plain child
        // objects.
        car.wheels = Enumerable.Range(0, 6).Select(i => Obj("wheel" + i, parent: truck).AddComponent<WheelCollider>().transform).ToArray();
        car.frdisks = Enumerable.Range(0, 2).Select(i => Obj("disc" + i, parent: truck).transform).ToArray();
        car.tyre = Enumerable.Range(0, 6).Select(i => Obj("tyre" + i, parent: truck).transform).ToArray();
        Add<Rotation>(truck);
        // The tag picks the menu screen: Cars gives Truck1, and any other tag gives Truck2.
        Add<Detection>(truck).emscreen = tag == "Cars" ? Detection.enMenuScreen.Truck1 : Detection.enMenuScreen.Truck2;
        return truck;
    }
}
