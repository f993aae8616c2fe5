// The start: it does Unity's part. It builds the scenes "title" and "main" as the editor's
// scene files would hold them, runs frames through the stand-in engine (stubs/UnityEngine),
// takes words typed at the terminal as keys and prints the screen after each line.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class game
{
    /// <summary>
    /// Printed at the start and again for any word Play does not know; N is the number of seconds
    /// that goes after wait.
    /// </summary>
    public const string words = "words: up down left right space r t wait N quit";

    static void Main()
    {
        // No Gamemanger exists after Begin, so the first screen is the title text.
        Begin();
        Console.WriteLine(words);
        Console.WriteLine(Screen());
        string line;
        // The loop stops at the end of input, when ReadLine gives null, or on quit; the screen
        // prints once per line, not once per word.
        while ((line = Console.ReadLine()) != null && Play(line))
        {
            Console.WriteLine(Screen());
        }
    }

    public static void Begin()
    {
        // Clearing first lets Begin run again in one process, as every test does, with no objects
        // or coroutines left from the last game.
        Engine.Clear();
        Engine.scenes["title"] = () => new GameObject("title").AddComponent<title>();
        Engine.scenes["main"] = MainScene;
        // It is made outside any scene builder, so a scene load removes it unless it is marked
        // kept; Screen and mapMade look it up by name for the stage number.
        new GameObject("stageSave").AddComponent<stageSave>();
        // LoadScene only records the name; the title object is built at the end of this frame and
        // runs Awake in the next.
        SceneManager.LoadScene("title");
        Engine.Frame();
    }

    static void MainScene()
    {
        GameObject gamemanger = new GameObject("Gamemanger");
        mapMade map = gamemanger.AddComponent<mapMade>();
        // These are prototypes only: mapMade clones them, so the placed blocks are named
        // wall(Clone) and tree(Clone).
        map.wall = new GameObject("wall");
        map.tree = new GameObject("tree");

        GameObject man = new GameObject("man");
        manMove move = man.AddComponent<manMove>();
        // Each Sound call adds a separate AudioSource to the man and hands back, through out, a
        // clip named for its event; the clip is not put into that source. AudioSource.Play prints
        // the clip's name, and the tests count those names.
        move.Audio = Sound(man, "footstep", out move.AudioClip);
        move.subaAudio = Sound(man, "watermelon eaten", out move.subaClip);
        move.iceAudio = Sound(man, "ice cream eaten", out move.iceClip);
        move.carAudio = Sound(man, "car pushed", out move.carClip);
        move.dieAudio = Sound(man, "died", out move.dieClip);
        man.AddComponent<Animator>();
        move.car = new GameObject[] { new GameObject("red car"), new GameObject("blue car") };
        move.ice = new GameObject("ice cream");
        move.watermelon = new GameObject("watermelon");
        move.Gamemanger = gamemanger;

        GameObject next = new GameObject("nextStage");
        endSorce end = next.AddComponent<endSorce>();
        // Find cannot reach these hidden objects by name; Screen counts the ones made active as
        // end pictures.
        end.end = new GameObject[6];
        for (int i = 0; i < end.end.Length; i++)
        {
            end.end[i] = new GameObject("end " + i);
            end.end[i].SetActive(false); // 숨겨진 nextStage의 자식처럼
        }
        end.audio = Sound(next, "score", out end.audioClip);

        // This object is an empty marker: Screen reports it as shown while Find can reach it, so
        // making it inactive reads as hidden.
        new GameObject("reStage");

        GameObject gauge = new GameObject("gauge");
        gauge.AddComponent<Image>();
        gauge.AddComponent<GaugeBar>();

        GameObject soup = new GameObject("soup");
        soup.AddComponent<SpriteRenderer>();
        SoupDisplay display = soup.AddComponent<SoupDisplay>();
        // Screen prints the index, in this array, of the sprite that the renderer holds, or none
        // when the sprite is not one of these.
        display.soupImage = new Sprite[5];
        for (int i = 0; i < display.soupImage.Length; i++)
        {
            display.soupImage[i] = new Sprite { name = "soup " + i };
        }
    }

    static AudioSource Sound(GameObject owner, string name, out AudioClip clip)
    {
        clip = new AudioClip { name = name };
        return owner.AddComponent<AudioSource>();
    }

    // Plays the words of one line; false once the player quits. A key is held or released in one
    // frame; one more frame follows it, so that a scene it loads has started before the screen.
    public static bool Play(string line)
    {
        // RemoveEmptyEntries stops doubled spaces from making empty words, which would reach the
        // default case and print the word list.
        string[] said = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < said.Length; i++)
        {
            switch (said[i])
            {
                case "up": Step(KeyCode.UpArrow); break;
                case "down": Step(KeyCode.DownArrow); break;
                case "left": Step(KeyCode.LeftArrow); break;
                case "right": Step(KeyCode.RightArrow); break;
                // Space goes in as a key released, while R and T go in as keys held.
                case "space": Engine.Frame(up: KeyCode.Space); Engine.Frame(); break;
                case "r": Engine.Frame(KeyCode.R); Engine.Frame(); break;
                case "t": Engine.Frame(KeyCode.T); Engine.Frame(); break;
                case "quit": return false;
                // wait takes the next word as seconds and skips it; wait with no number after it
                // reaches the default case and prints the word list.
                case "wait" when i + 1 < said.Length && float.TryParse(said[i + 1], out float seconds):
                    i++;
                    Frames(seconds);
                    break;
                default: Console.WriteLine(words); break;
            }
        }
        return true;
    }

    /// <summary>
    /// The arrow is held for one frame; then 0.6 seconds at 0.02 per frame adds 30 empty frames, 31
    /// in all.
    /// </summary>
    static void Step(KeyCode arrow)
    {
        Engine.Frame(arrow);
        Frames(0.6f);
    }

    static void Frames(float seconds)
    {
        // The seconds are divided by the frame time and rounded: wait 1.1 gives 55 frames and wait
        // 0.5 gives 25, while zero or negative seconds run none.
        for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        GameObject gamemanger = GameObject.Find("Gamemanger");
        if (gamemanger == null)
        {
            return "Press space to start.";
        }
        // Past the title check, the main scene's man, stageSave, soup and gauge must all be found,
        // or these lookups throw.
        int[,] arr = gamemanger.GetComponent<mapMade>().arr;
        manMove man = GameObject.Find("man").GetComponent<manMove>();
        string screen = "Stage " + GameObject.Find("stageSave").GetComponent<stageSave>().stage + "\n";
        for (int y = 0; y < 11; y++)
        {
            for (int x = 0; x < 11; x++)
            {
                // Rows print with y going down and x going across; the man's cell shows M, and any
                // other cell shows the letter for its value: 0 '.', 1 '#', 2 'C', 3 'W', 4 'I', 5
                // 'T'.
                screen += x == man.GridX && y == man.GridY ? 'M' : ".#CWIT"[arr[x, y]];
            }
            screen += "\n";
        }
        GameObject soup = GameObject.Find("soup");
        int picture = Array.IndexOf(soup.GetComponent<SoupDisplay>().soupImage, soup.GetComponent<SpriteRenderer>().sprite);
        GameObject next = GameObject.Find("nextStage");
        // Find skips inactive objects, so a hidden nextStage gives null and zero end pictures.
        int ends = next == null ? 0 : Array.FindAll(next.GetComponent<endSorce>().end, e => e.activeSelf).Length;
        return screen
            + "thirst " + man.thirty + "  gauge " + GameObject.Find("gauge").GetComponent<Image>().fillAmount.ToString("0.00") + "\n"
            + "watermelons " + man.waterMelonCount + "  ice creams " + man.iceCount + "  items " + man.itemMax + "\n"
            + "soup picture " + (picture < 0 ? "none" : picture.ToString()) + "\n"
            + "nextStage " + (next == null ? "hidden" : "shown") + "  reStage " + (GameObject.Find("reStage") == null ? "hidden" : "shown") + "  end pictures " + ends;
    }
}
