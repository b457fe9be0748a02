/*
 * Reads commands from standard input, one a line, applies each to a Roller scene and prints that
 * scene's state afterwards. BuildScene wires a rotating transform, its AreaEffector2D, a slider
 * and a button into a Roller component. Main routes each command to the UI events or the static
 * Input fields, then runs frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

// Plays the Unity editor's part: builds Roller's scene and runs a frame a line read.
public class Program
{
    public static Roller BuildScene()
    {
        Camera.main = new Camera();
        GameObject roller = new GameObject("Roller");
        // Neither GameObject made here goes into GameObject.scene, which only Instantiate fills,
        // so neither appears in the printed groups.
        Roller game = (Roller)new GameObject("Game").AddComponent(typeof(Roller));
        game.roller = roller.transform;
        game.areaForce = (AreaEffector2D)roller.AddComponent(typeof(AreaEffector2D));
        game.sliderRotateSpeed = new Slider();
        game.btnReset = new Button();
        return game;
    }

    static void Main()
    {
        Roller game = BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ');
            switch (words[0])
            {
                case "slider":
                    game.sliderRotateSpeed.onValueChanged.Invoke(float.Parse(words[1]));
                    break;
                case "reset":
                    game.btnReset.onClick.Invoke();
                    break;
                case "press":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Input.leftButtonHeld = true;
                    break;
                case "release":
                    Input.leftButtonHeld = false;
                    break;
            }
            // A "wait N" line runs N frames of 0.1 seconds and any other line runs one, so "wait
            // 5" advances half a second.
            for (int i = words[0] == "wait" ? int.Parse(words[1]) : 1; i > 0; i--)
            {
                game.Frame(0.1f);
            }
            string shown = "angle " + game.roller.eulerAngles.z + " force " + game.areaForce.forceMagnitude;
            // Active objects are counted per name, in order of first appearance, and the position
            // printed is that of the last active one with that name.
            foreach (IGrouping<string, GameObject> group in GameObject.scene.Where(go => go.activeSelf).GroupBy(go => go.name))
            {
                Vector3 at = group.Last().transform.position;
                shown += ", " + group.Key + " " + group.Count() + " at " + at.x + " " + at.y;
            }
            Console.WriteLine(shown);
        }
    }
}
