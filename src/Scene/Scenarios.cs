/*
 * Builds one inactive scenario object per row of a bilingual table and registers it under a
 * Resources path, unless something is already stored there. Each scenario needs the skill equal to
 * its row index. It carries two child tasks: the specialist task, which takes that skill as its
 * bonus skill, and a filler task with no specialist.
 */
using UnityEngine;

/// <summary>
/// The scenario prefabs kept under the Resources path Data/Scenarios: one a skill, each with the
/// specialist's task for that skill and one filler task for everybody else.
/// </summary>
public static class Scenarios
{
	// Skill, description, specialist task, filler task; then the same in Brazilian Portuguese.
	static readonly string[,] data = {
		{ "The crew is quarrelling and nobody follows orders.", "Restore order on the bridge", "Do your duty",
		  "A tripulação briga e ninguém obedece.", "Restaure a ordem na ponte", "Cumpra o seu dever" },
		{ "An asteroid field lies ahead.", "Steer through the asteroids", "Brace the hull",
		  "Há um campo de asteroides à frente.", "Desvie dos asteroides", "Reforce o casco" },
		{ "A strange illness spreads through the crew.", "Find a cure", "Carry the sick to the med bay",
		  "Uma doença estranha se espalha.", "Encontre a cura", "Leve os doentes à enfermaria" },
		{ "The reactor is overheating.", "Cool the reactor down", "Vent the engine rooms",
		  "O reator está superaquecendo.", "Resfrie o reator", "Ventile a casa de máquinas" },
		{ "Space pirates are boarding the ship.", "Repel the boarders", "Barricade the doors",
		  "Piratas espaciais invadem a nave.", "Expulse os invasores", "Bloqueie as portas" },
		{ "The food stores are spoiling.", "Cook what can be saved", "Sort the supplies",
		  "A comida está estragando.", "Cozinhe o que der", "Separe os suprimentos" },
		{ "Toxic gas leaks from the lab.", "Neutralise the gas", "Seal the vents",
		  "Gás tóxico vaza do laboratório.", "Neutralize o gás", "Vede as saídas de ar" },
		{ "The ship is lost in a nebula.", "Plot a course home", "Watch the scanners",
		  "A nave está perdida numa nebulosa.", "Trace a rota de volta", "Vigie os radares" },
		{ "The ship's computer has crashed.", "Reboot the computer", "Check every console",
		  "O computador da nave travou.", "Reinicie o computador", "Verifique os painéis" }
	};

	/// <summary>
	/// The guard in Build checks this same path, and each new scenario is registered under it, so a
	/// second Build call finds the earlier scenarios and adds nothing.
	/// </summary>
	static readonly string path = "Data/Scenarios";

	public static void Build ()
	{
		// Any GameObject already under the path counts as built, so the table is never merged into
		// existing entries.
		if (Resources.LoadAll (path, typeof(GameObject)).Length > 0)
			return;
		for (int skill = 0; skill < data.GetLength (0); skill++) {
			// The name comes from the row index, so row 3 becomes Scenario3 and needs skill 3.
			GameObject go = new GameObject ("Scenario" + skill);
			// Deactivated before components are added so it stays an inert template, since Unity
			// runs no Awake on an inactive object.
			go.SetActive (false);
			Scenario scenario = go.AddComponent<Scenario> ();
			scenario.description = data [skill, 0];
			scenario.Brazildescription = data [skill, 3];
			// The row index is the skill number, and each scenario asks for exactly one specialist
			// skill.
			scenario.neededSpecialSkills = new int[] { skill };
			// Task 0 is the specialist's, with bonusSkill equal to the row; task 1 is the filler,
			// with -1 as its bonus skill. Row 3 gives Cool the reactor down with bonus 3 and Vent
			// the engine rooms with -1.
			scenario.tasks = new Task[] {
				NewTask (go, data [skill, 1], data [skill, 4], skill, false),
				NewTask (go, data [skill, 2], data [skill, 5], -1, true)
			};
			Resources.Register (path, go);
		}
	}

	/// <summary>
	/// The task is made a child of the scenario object so it travels with that template, and the
	/// child object is named by the English title.
	/// </summary>
	static Task NewTask (GameObject scenario, string title, string brazilTitle, int bonusSkill, bool filler)
	{
		GameObject go = new GameObject (title);
		go.transform.SetParent (scenario.transform);
		Task task = go.AddComponent<Task> ();
		task.title = title;
		task.Braziltitle = brazilTitle;
		task.bonusSkill = bonusSkill;
		task.filler = filler;
		return task;
	}
}
