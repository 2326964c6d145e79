// The start: Unity would load FrontEnd and call the scripts; here the stand-in does, with the
// level builders of Levels. It plays as a player would, from the title menu through a level and
// back, and prints what happens, read off the objects.
using System;
using System.Linq;
using UnityEngine;

// Each watch reads one fact off the objects and gives null when there is nothing to report; Frame
// prints a watch's text only when it differs from its last value, so "the bridge is up" is printed
// once, when the bridge first rises.
Func<string>[] watches = {
	() => "level " + Application.loadedLevelName + " loaded",
	Menu,
	() => string.Join(" | ", GUI.labels.Select(label => label.Value)),
	() => GameObject.Find("Bridge") && GameObject.Find("Bridge").transform.position.y >= -0.01f ? "the bridge is up" : null,
	() => Application.loadedLevelName != "FrontEnd" && !GameObject.FindGameObjectWithTag("Goal") ? "the ankh is taken" : null,
	() => GameLogic.exitActive ? "the exit is open" : null,
	() => GameLogic.onLift ? "on the lift" : null,
	() => "progress saved: Tutorial " + PlayerPrefs.GetInt("Tutorial"),
};
string[] seen = new string[watches.Length];

// Set before the first Load, because Load asks this builder for the level's objects; without it
// every level would be empty.
Engine.buildLevel = Levels.Build;
Engine.Load("FrontEnd");
Frame();
Click("Play");
Click("Tutorial");
Click("01");
Until(() => Application.loadedLevelName == "Tutorial01");
// 70 frames of 1/30 s each, about 2.3 s of game time, run before space is pressed.
for (int i = 0; i < 70; i++) Frame();
Input.PressKey("space");
Frame();
Console.WriteLine("player at " + Player().position);
Walk(() => Player().position.z >= 1);
Until(() => GameObject.Find("Bridge").transform.position.y >= -0.01f);
Walk(() => Player().position.z >= 5);
Until(() => GameObject.Find("Lift").transform.position.y <= 0);
Walk(() => GameLogic.onLift);
Until(() => Application.loadedLevelName == "FrontEnd");
Click("02");
Until(() => Application.loadedLevelName == "Tutorial02");
Frame();

void Frame() {
	string level = Application.loadedLevelName;
	Engine.Frame(1 / 30f);
	// A level just loaded has not started yet.
	if (level != Application.loadedLevelName) return;
	for (int i = 0; i < watches.Length; i++) {
		string now = watches[i]();
		if (now != seen[i] && !string.IsNullOrEmpty(now)) Console.WriteLine(now);
		seen[i] = now;
	}
}

// Checks done before each frame and throws once 1001 frames have run without it turning true,
// about 33 s of game time.
void Until(Func<bool> done) {
	for (int frames = 0; !done(); frames++) {
		if (frames > 1000) throw new TimeoutException("the play-through is stuck");
		Frame();
	}
}

// The press is cleared at the end of the first frame, so only that frame sees it; a name that no
// active object has throws a NullReferenceException.
void Click(string name) {
	Input.Click(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
	Frame();
	Frame();
}

// Holds the stick forward until done turns true, then lets go.
void Walk(Func<bool> done) {
	Input.SetAxis("Vertical", 1);
	Until(done);
	Input.SetAxis("Vertical", 0);
	Console.WriteLine("player at " + Player().position);
}

static Transform Player() {
	return GameObject.FindGameObjectWithTag("Player").transform;
}

// A button counts as open when its Lock child is inactive, so with only Tutorial unlocked the line
// reads "difficulty select, open: Tutorial".
static string Menu() {
	GameObject menu = GameObject.Find("Title");
	if (!menu) return null;
	Title title = menu.GetComponent<Title>();
	if (title.titleObject.activeSelf) return "title menu";
	bool difficulties = title.difficultySelect.activeSelf;
	GameObject[] locks = difficulties ? title.difficultyLocks : title.levelLocks;
	return (difficulties ? "difficulty select" : "level select") + ", open: "
		+ string.Join(" ", locks.Where(l => !l.activeSelf).Select(l => l.transform.parent.gameObject.name));
}
