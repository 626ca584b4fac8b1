/*
 * Builds the content of a scene when the engine asks for a build index. Postroit is the builder
 * handed to Engine.Boot: index 0 gets the menu, finalnaya the closing screen, and every other
 * index the same level layout. Small helpers create GameObjects, which join the active scene in
 * their constructor, and attach texts, buttons, sounds and box colliders to them. The level wires
 * script fields to each other and to prefabs that Engine.Prefab has taken out of the scene, so
 * only Instantiate copies of them take part. Objects tagged other than Untagged are the ones the
 * console snapshot prints with position and rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Сцены игры по индексу сборки, как их держит редактор Unity, с полями, связанными как в инспекторе:
/// 0 меню, 1..53 уровни, 54 финальный экран.
/// </summary>
public static class Sceny
{
    public const int finalnaya = 54;

    public static void Postroit(int indeks)
    {
        if (indeks == 0) Menu();
        else if (indeks == finalnaya) Knopka("knopka_Nachat_Igru", null, Obekt("Finalnaya").AddComponent<Finalnaya>().Nachat_Igru);
        else Uroven();
    }

    /// <summary>
    /// The parent is attached before the object is placed, and the position setter converts into
    /// the parent's frame, so x and z are world coordinates either way. y is always 0.
    /// </summary>
    static GameObject Obekt(string imya, float x = 0, float z = 0, string teg = "Untagged", GameObject roditel = null)
    {
        var obekt = new GameObject(imya) { tag = teg };
        obekt.transform.parent = roditel?.transform;
        obekt.transform.position = new Vector3(x, 0, z);
        return obekt;
    }

    static Text Tekst(string imya) => Obekt(imya).AddComponent<Text>();

    // Кнопка на экране: её обработчики вызывает щелчок (для кнопки выстрела: нажатие и отпускание).
    static void Knopka(string imya, GameObject roditel, params System.Action[] obrabotchiki) =>
        Obekt(imya, roditel: roditel).AddComponent<EventTrigger>().triggers.AddRange(obrabotchiki);

    /// <summary>
    /// A clip here is only a name; playing it adds that name to the list the snapshot prints.
    /// </summary>
    static AudioClip Zvuk(string imya) => new AudioClip { name = imya };

    /// <summary>
    /// A source left at volume 0 is left out of the snapshot until a script raises it.
    /// </summary>
    static AudioSource Istochnik(GameObject obekt, float gromkost)
    {
        var istochnik = obekt.AddComponent<AudioSource>();
        istochnik.volume = gromkost;
        return istochnik;
    }

    /// <summary>
    /// Sizes are full extents. Two bodies touch when their centres are closer on each axis than
    /// half the sum of their sizes: the 1 by 1 plane and the 1.5 by 3 ship overlap once their z
    /// distance is under (1 + 3) / 2 = 2.
    /// </summary>
    static GameObject Telo(GameObject obekt, float shirina, float dlina)
    {
        obekt.AddComponent<BoxCollider>().size = new Vector3(shirina, 1, dlina);
        return obekt;
    }

    static void Menu()
    {
        var menu = Obekt("Nachalnaya").AddComponent<Nachalnaya>();
        menu.text_Vremya_Zagruzki = Tekst("text_Vremya_Zagruzki");
        menu.text_Vremya_Zagruzki.text = "Загрузка...";
        // Inactive objects are skipped by FindObjectsOfType, so the loading text is neither shown
        // nor found until a script activates it.
        menu.text_Vremya_Zagruzki.gameObject.SetActive(false);
        menu.text_Vremya_v_Igre = Tekst("text_Vremya_v_Igre");
        menu.text_Level = Tekst("text_Level");
        menu.text_Level_Max = Tekst("text_Level_Max");
        menu.text_Score = Tekst("text_Score");
        menu.text_Score_Max = Tekst("text_Score_Max");
        menu.text_Kolich_Popitok = Tekst("text_Kolich_Popitok");
        Knopka("knopka_Nachat_Igru", null, menu.Nachat_Igru);
        Knopka("knopka_Close_Games", null, menu.Close_Games);
    }

    static GameObject Vzriv(string imya)
    {
        var vzriv = Engine.Prefab(Obekt(imya));
        Istochnik(vzriv, 1);
        vzriv.AddComponent<Vzriv>().clip = Zvuk(imya);
        return vzriv;
    }

    static GameObject Pulya<T>(string imya) where T : Component, new()
    {
        // The bullet is taken out of the scene before use. The Rigidbody lets the physics step
        // move each copy by its velocity, and the 0.2 by 0.2 box decides what it hits.
        var pulya = Telo(Engine.Prefab(Obekt(imya)), 0.2f, 0.2f);
        pulya.AddComponent<Rigidbody>();
        Istochnik(pulya, 1);
        pulya.AddComponent<T>();
        return pulya;
    }

    static void Uroven()
    {
        var obsh = Obekt("___obshih_peremennih").AddComponent<Klass_Obshih_Peremennih>();
        var upravlenie = Obekt("___upravlenie_samoletom").AddComponent<Upravlenie_Samoletom>();
        // The two scripts refer to each other, so both fields are set only after both objects
        // exist.
        obsh.ssilka_na_Upravlenie_Samoletom = upravlenie;
        upravlenie.ssilka_na_Klass_obshih = obsh;

        obsh.text_kolich_ochkov = Tekst("text_kolich_ochkov");
        obsh.text_level = Tekst("text_level");
        obsh.text_kolich_samoletov = Tekst("text_kolich_samoletov");
        // The tuple on the next line assigns maxValue before value. In the other order the slider
        // would clamp 100 to its default maximum of 1.
        obsh.slider_fuel = Obekt("slider_fuel").AddComponent<Slider>();
        (obsh.slider_fuel.maxValue, obsh.slider_fuel.value) = (100, 100);
        obsh.panel_Level_Up = Obekt("panel_Level_Up");
        Knopka("knopka_Level_Up", obsh.panel_Level_Up, obsh.OnClick_Zakrit_Panel_Level_Up);
        // The panel is hidden after its button is added. The button is a child, so it is inactive
        // in the hierarchy, and a click finds no handler until the panel is shown.
        obsh.panel_Level_Up.SetActive(false);
        Knopka("knopka_Pause", null, obsh.OnClick_Pause);
        Knopka("knopka_Pusk", null, obsh.OnClick_Pusk);
        Knopka("knopka_Exit_Game", null, obsh.onClick_Exit_Game);
        // Komanda calls only the handler whose method name matches, so press and release are two
        // separate clicks.
        Knopka("knopka_Vistrel", null, upravlenie.On_Enter_Vistrel, upravlenie.On_Exit_Vistrel);

        obsh.audioSource_zakanchivaetsa = Istochnik(Obekt("zvuk_zakanchivaetsa"), 0);
        // A single source is shared by both scripts.
        obsh.audioSource_Samolet = upravlenie.audioSource_samolet = Istochnik(Obekt("zvuk_samoleta"), 1);
        obsh.audioSource = Istochnik(Obekt("zvuk_igri"), 1);
        obsh.zvuk_dobavit_samolet = Zvuk("dobavit_samolet");

        // Заготовки: взрывы, пуля самолёта и пуля вертолёта.
        var vzriv = Vzriv("vzriv");
        var vzriv_jeltiy = Vzriv("vzriv_jeltiy");
        var pulya = Pulya<Pulya>("pulya");
        var pulya_vert = Pulya<Pulya_vert>("pulya_vert");
        // Both bullet kinds share the same explosion prefabs and differ only in their whistle
        // clip.
        var p = pulya.GetComponent<Pulya>();
        (p.vzriv_abstr, p.vzriv_jeltiy_abstr, p.zvuk_svist_puli) = (vzriv, vzriv_jeltiy, Zvuk("svist_puli"));
        var pv = pulya_vert.GetComponent<Pulya_vert>();
        (pv.vzriv_abstr, pv.vzriv_jeltiy_abstr, pv.zvuk_svist_puli) = (vzriv, vzriv_jeltiy, Zvuk("svist_puli_vert"));
        (upravlenie.pulya_abstr, upravlenie.vzriv_abstr, upravlenie.vzriv_jeltiy_abstr) = (pulya, vzriv, vzriv_jeltiy);

        // The camera starts 5.3 behind the plane, which sits at the origin.
        upravlenie.camera_nad_samoletom = Obekt("Main Camera", 0, -5.3f);
        var samolet = Telo(Obekt("___Samolet", teg: "Samolet"), 1, 1).AddComponent<Samolet>();
        (samolet.ssilka_naKlass_obshih, samolet.vzriv_abstr, samolet.vzriv_jeltiy_abstr) = (obsh, vzriv, vzriv_jeltiy);

        // Река шириной 10 между берегами; финиш около z = 130.
        Telo(Obekt("bereg_levij", -10, 65, "Zemlya"), 10, 150);
        Telo(Obekt("bereg_pravij", 10, 65, "Zemlya"), 10, 150);
        Telo(Obekt("korabl", -3, 20, "Korabl"), 1.5f, 3).AddComponent<Korabl>();
        var fuel = Telo(Obekt("fuel", 3, 40, "Fuel"), 2, 3);
        Istochnik(fuel, 0);
        fuel.AddComponent<Fuel>();
        Telo(Obekt("shar", -3, 60, "Shar"), 1, 1).AddComponent<Shar_vozdushniy>();
        Vertolet("vertolet", -2, 80).AddComponent<Vertolet>();
        // Only this helicopter gets the helicopter bullet prefab.
        Vertolet("vertolet_s", 2, 95).AddComponent<Vertolet_S>().pulya_abstr = pulya_vert;
        Telo(Obekt("samolet_bonus", 0, 110, "Samolet_Bonus"), 1, 1).AddComponent<Samolet_Bonus>();
        // The shuttle starts beyond the left bank, whose box spans x -15 to -5.
        Telo(Obekt("shattle", -20, 120, "Shattle"), 2, 1).AddComponent<Shattle>();
        // The finish box spans x -15 to 15, as wide as river and banks together, so the plane
        // reaches it wherever it flies.
        Telo(Obekt("finish", 0, 130, "Finish"), 30, 1);
    }

    // Вертолёт смотрит поперёк реки; дети: 0 корпус, 1 винт.
    static GameObject Vertolet(string imya, float x, float z)
    {
        var vertolet = Telo(Obekt(imya, x, z, "Vertolet"), 1.5f, 1.5f);
        // The turn is made before the children are attached, and attaching keeps a child's world
        // rotation. So body and rotor start with no world turn, while later turns of the
        // helicopter carry them along.
        vertolet.transform.rotation = Quaternion.Euler(0, 90, 0);
        Obekt("korpus", x, z, roditel: vertolet);
        Obekt("vint", x, z, roditel: vertolet);
        return vertolet;
    }
}
