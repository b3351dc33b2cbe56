// The start: does the Unity engine's part through one level's flow, on the stand-in engine in stubs/. It opens each
// scene, runs frames, presses what a player presses and hands over the trigger contacts that physics would.
using System;
using CompleteProject;
using UnityEngine;
using Object = UnityEngine.Object;

static void Report() => Console.WriteLine($"  [{Application.loadedLevelName}] UserCash {PlayerPrefs.GetInt("UserCash")}, totalLevels {PlayerPrefs.GetInt("totalLevels", 1)}");

Application.LoadLevel("MainMenu");
Scenes.Open();
Report();
Object.FindObjectOfType<MainMenuScriptNew>().PlayButtonClicked();
Scenes.Open();
Object.FindObjectOfType<LevelSelectionScript>().LevelButtonClicked(0);
Scenes.Open();
Console.WriteLine("  buying unlock-all:");
Object.FindObjectOfType<Purchaser>().BuyNonConsumable();
Report();

// The bus-selection screen's own code, which would go on to the level, is not in this project: open Level1 here.
Application.LoadLevel("Level1");
Scenes.Open();
Object.FindObjectOfType<ObjectiveDialogScript>().OkButtonClicked();
var game = Object.FindObjectOfType<GameplayScript>();
for (int i = 0; i < 4; i++) Host.Frame(0.5f);
Console.WriteLine("  objective OK, 2 s driven: timer " + game.TimeText.text);

var stop = Object.FindObjectOfType<ParkingPositionScript>();
Scenes.Enter(stop.gameObject, GameObject.Find("Bus"));
for (int i = 0; i < 3; i++) Host.Frame(0.5f);
Console.WriteLine($"  bus parked at the stop: {GameObject.Find("Bus").transform.position}, door button shown {stop.OpenGateButton.activeSelf}");
stop.DoorOpenButtonClicked();
var characters = stop.transform.Find("Characters");
for (int i = 0; i < 3; i++) Scenes.Enter(GameObject.Find("BusDoor"), characters.GetChild(i).gameObject);
Host.Frame(0.5f);
Console.WriteLine($"  three passengers boarded, the bus leaves: timer {game.TimeText.text}, final position shown {stop.FinalPosition.activeSelf}");

for (int i = 0; i < 4; i++) Host.Frame(0.5f);
var final = stop.FinalPosition;
for (int i = 0; i < 3; i++) Scenes.Enter(final, final.transform.GetChild(i).gameObject);
Host.Frame(0.5f);
Console.WriteLine($"  three passengers reached the final position: level complete {game.GameCompleteDialog.activeSelf}, timer {game.TimeText.text}");
Report();
