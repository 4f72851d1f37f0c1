// The start: plays one short scripted session through the engine stand-in and prints what it shows.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static GameController control;

	static void Show(string step)
	{
		// Keeps only drawn items that carry text and whose rect overlaps the screen's height, so
		// items placed wholly above or below the screen are left out of the printed list.
		string screen = string.Join(" | ", GUI.drawn.Where(d => !string.IsNullOrEmpty(d.text) && d.rect.y + d.rect.height > 0 && d.rect.y < Screen.height).Select(d => d.kind + " \"" + d.text + "\""));
		Console.WriteLine("== " + step);
		// A missing clip tests as false, so "none" is printed instead of reading a name from it.
		Console.WriteLine("   scene " + Application.loadedLevel + ", focus " + control.focus + ", credits " + control.state.credits + ", music " + (control.music.clip ? control.music.clip.name : "none"));
		Console.WriteLine("   screen: " + (screen == "" ? "(only images)" : screen));
	}

	public static void Main()
	{
		control = Scenes.Start();
		Engine.Frames(60);
		Show("title screen");
		// Click takes GUI coordinates, and the 60 frames after each click are one second at the
		// default step before the screen is read.
		Scenes.Click(282, 601);
		Engine.Frames(60);
		Show("Play: level select (" + control.menu.screen + ")");
		Scenes.Click(283, 315);
		Engine.Frames(60);
		Show("level 0: story (" + control.menu.screen + ")");
		Scenes.Click(300, 592);
		// Three frames are enough here because a requested level loads at the end of the frame in
		// which it was asked for.
		Engine.Frames(3);
		Show("skip: level loaded");
		WeaponSegment weapon = ((CharacterWeapon)control.mainCharacter.GetComponent(typeof(CharacterWeapon))).weapon;
		Console.WriteLine("   character holds a weapon of " + weapon.parts.Length + " parts: " + string.Join(", ", weapon.parts.Select(p => p.name)));
		// Part names come from the boot scene's part table, which is indexed by each owned part's
		// type.
		Console.WriteLine("   weapon parts owned (workshop): " + string.Join(", ", control.state.weapons[0].parts.Select(p => control.parts.parts[p.type].name)));
		// Script exceptions are collected by the engine while the run goes on, so this count is
		// the only place they show.
		Console.WriteLine(Engine.errors.Count == 0 ? "no script errors" : Engine.errors.Count + " script errors");
	}
}
