// The host's part: the game's three scenes as the Unity editor holds them, the components' fields set as Unity's
// deserializer does, with the data shipped in src/Assets/Data and blank placeholder clips for the missing art and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the MainMenu, Game and EndGame scenes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Json options for the data assets: IncludeFields lets the deserializer fill public fields as
    /// well as properties, and the enum converter reads enum values written by name.
    /// </summary>
    private static readonly JsonSerializerOptions assetOptions = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>Registers each scene's builder with the SceneManager.</summary>
    public static void Register()
    {
        // The keys are the scene names that SceneManager.LoadScene is called with: "MainMenu" from
        // Host.Start and the end menu, and "Game" from the main menu's Play button.
        SceneManager.builders["MainMenu"] = BuildMainMenu;
        SceneManager.builders["Game"] = BuildGame;
        SceneManager.builders["EndGame"] = BuildEndGame;
    }

    /// <summary>Sets the target's fields, private ones too, from the properties of the given object.</summary>
    public static T Set<T>(T target, object fields)
    {
        // Each public property of the given object names an instance field of the target, public
        // or private. A name with no such field leaves GetField null and fails on SetValue.
        // Properties of the target itself are never set. For example, new { menuPanel = pauseMenu
        // } fills PauseGameController's menuPanel.
        foreach (PropertyInfo property in fields.GetType().GetProperties())
        {
            target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, property.GetValue(fields));
        }
        // Returning the target lets Add build and fill a component in one expression.
        return target;
    }

    private static void BuildMainMenu()
    {
        // The intro clip lasts 5 seconds. At 0.02 s a frame, its loopPointReached comes after
        // about 250 frames of scaled time.
        VideoPlayer intro = Add<VideoPlayer>(Make("IntroVideo"), new { clip = new VideoClip { name = "Intro", length = 5 } });
        GameObject menu = Make("Menu");
        SceneLoader loader = menu.AddComponent<SceneLoader>();
        MakeButton("Play", menu, () => loader.LoadScene("Game"));
        MakeButton("Exit", menu, loader.ExitGame);
        // The Canvas sits on Menu itself, the parent of Play and Exit, so the controller reaches
        // the object that holds the menu's buttons.
        Add<VideoController>(Make("VideoController"), new { videoPlayer = intro, menuCanvas = menu.AddComponent<Canvas>() });
    }

    private static void BuildGame()
    {
        Make<Camera>("Main Camera").gameObject.AddComponent<CameraRatioController>();

        GameObject audio = Make("EffectAudio");
        // Both AudioSources sit on one object. There is one record for each AudioType value, each
        // with a blank 1-second clip named after that value.
        EffectAudioManager effects = Add<EffectAudioManager>(audio, new
        {
            audioSources = new List<AudioSource> { audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>() },
            audioEffectRecords = Enum.GetValues<AudioType>()
                .Select(type => new AudioEffectRecord { type = type, clip = Clip(type.ToString()) }).ToArray()
        });

        GameObject panel = Make("StatusPanel");
        StatusPanel statusPanel = panel.AddComponent<StatusPanel>();
        // There is one field for each treatment that is not an amputation, in enum order. A single
        // field, made from Amputation_Left_Leg, comes last and stands for every amputation.
        List<TreatmentStatusField> fields = Enum.GetValues<TreatmentType>()
            .Where(type => !Treatment.IsTreatmentAmputation(type))
            .Append(TreatmentType.Amputation_Left_Leg)
            .Select(type => MakeTreatmentField(type, panel)).ToList();
        Set(statusPanel, new
        {
            patientNameTextBox = Make<Text>("PatientName", panel),
            statusTextBox = Make<Text>("Status", panel),
            symptomsDescriptionTextBox = Make<Text>("Symptoms", panel),
            stampImage = Make<Image>("Stamp", panel),
            treatmentStatusFields = fields
        });
        // Close hides the same StatusPanel that the fields were set on.
        MakeButton("Close", panel, statusPanel.Hide);
        // One marker object is made for each enum value, named like "Sickness X", with its public
        // type field set directly.
        foreach (SicknessType type in Enum.GetValues<SicknessType>())
        {
            Make<VisualSickness>("Sickness " + type, panel).type = type;
        }
        foreach (SymptomType type in Enum.GetValues<SymptomType>())
        {
            Make<VisualSymptom>("Symptom " + type, panel).type = type;
        }
        foreach (TreatmentType type in Enum.GetValues<TreatmentType>())
        {
            Make<VisualTreatment>("Treated " + type, panel).type = type;
        }

        GameObject beds = Make("Beds");
        beds.AddComponent<HospitalBedsController>();
        // Bed1 to Bed4 each get a 1-second FadeIn and FadeOut. When a clip ends, the Animator
        // sends AnimFinished to every component on that bed, HospitalBed included.
        for (int i = 1; i <= 4; i++)
        {
            GameObject bed = Make("Bed" + i, beds);
            bed.AddComponent<SpriteRenderer>();
            bed.AddComponent<Animator>().clips = new[] { Fade("FadeIn"), Fade("FadeOut") };
            bed.AddComponent<HospitalBed>();
        }

        Make<Rigidbody2D>("Player").gameObject.AddComponent<Player>();

        // PauseMenu is a child of Pause. While either is inactive, Resume and Quit are not
        // activeInHierarchy, and the host's button command reports them as missing.
        GameObject pause = Make("Pause");
        GameObject pauseMenu = Make("PauseMenu", pause);
        PauseGameController pauseController = Add<PauseGameController>(pause, new { menuPanel = pauseMenu });
        MakeButton("Resume", pauseMenu, pauseController.HideMenu);
        MakeButton("Quit", pauseMenu, pauseController.ExitGame);

        AudioSource screamSource = Make<AudioSource>("Scream");
        Add<ScreamAudioEffectController>(screamSource.gameObject, new { screamAudio = Clip("Scream"), audioSource = screamSource });

        Image endGameImage = Make<Image>("EndGameImage");
        // Alpha 0 makes the image fully transparent at the start.
        endGameImage.color = new Color(0f, 0f, 0f, 0f);

        // Anonymous members written as bare variables, statusPanel and endGameImage, take the
        // variable's name, so those names must match GameManager's fields. ReadData throws here if
        // a data file is missing.
        Add<GameManager>(Make("GameManager"), new
        {
            statusPanel,
            maleNames = new TextAsset(ReadData("MaleNames.txt")),
            treatmentsData = new TextAsset(ReadData("Treatments.csv")),
            symptoms = JsonSerializer.Deserialize<SymptomScriptObj>(ReadData("Symptoms.json"), assetOptions),
            sicknesses = JsonSerializer.Deserialize<SicknessScriptObj>(ReadData("Sicknesses.json"), assetOptions),
            effectsAudioManager = effects,
            endGameImage
        });
    }

    private static void BuildEndGame()
    {
        GameObject results = Make("Results");
        // The Text sits on Results itself, so show prints the results on the Results line.
        Add<EndGameOverviewText>(results, new { resultsText = results.AddComponent<Text>() });
        GameObject menu = Make("EndMenu");
        SceneLoader loader = menu.AddComponent<SceneLoader>();
        MakeButton("Menu", menu, () => loader.LoadScene("MainMenu"));
        MakeButton("Exit", menu, loader.ExitGame);
    }

    // A field named after its treatment, or Amputation with its Limb dropdown, holding its label, button and marks.
    private static TreatmentStatusField MakeTreatmentField(TreatmentType type, GameObject panel)
    {
        bool isAmputation = Treatment.IsTreatmentAmputation(type);
        GameObject field = Make(isAmputation ? "Amputation" : type.ToString(), panel);
        TreatmentStatusField status = field.AddComponent<TreatmentStatusField>();
        status.treatmentType = type;
        status.text = field.AddComponent<Text>();
        status.button = field.AddComponent<Button>();
        // Marks are named after the field, for example "Amputation Cross" and "Amputation OK".
        status.checkmark = Make(field.name + " Cross", field);
        status.okmark = Make(field.name + " OK", field);
        status.dropdown = isAmputation ? Make<Dropdown>("Limb", field) : null;
        return status;
    }

    /// <summary>A file of the game's data, shipped from src/Assets/Data.</summary>
    public static string ReadData(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Data", file));

    /// <summary>
    /// With a length of 1 s, an AudioSource's isPlaying holds for 50 frames of 0.02 s after
    /// PlayOneShot.
    /// </summary>
    private static AudioClip Clip(string name) => new AudioClip { name = name, length = 1f };

    private static AnimationClip Fade(string name) => new AnimationClip { name = name, length = 1f, endEvent = "AnimFinished" };

    /// <summary>
    /// The GameObject constructor adds the object to the current scene. A null parent leaves it at
    /// the root.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    private static T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The listener is added when the button is made, so a click runs it at that time against
    /// whatever it captured.
    /// </summary>
    private static void MakeButton(string name, GameObject parent, UnityAction onClick) => Make<Button>(name, parent).onClick.AddListener(onClick);

    /// <summary>
    /// The component is added first and then filled by Set, so its fields are in place before its
    /// Awake in the next active frame.
    /// </summary>
    private static T Add<T>(GameObject gameObject, object fields) where T : Component, new() => Set(gameObject.AddComponent<T>(), fields);
}
