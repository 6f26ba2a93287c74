using UnityEngine;
using System.Collections.Generic;

/**
* Class that allows to access all scenarios in Scenarios folder
* 
* @class ScenarioResources
*/
public class ScenarioResources : MonoBehaviour {

	//! Partial path to the scenarios subtree.
	private static string scenarioPath = "Data/Scenarios";

	//! An array of loaded scenarios.
	private static Object[] folderObjects;

	//! A parsed array of scenarios.
	private static Scenario[] availableScenarios;

	//! A flag to know if the class has been initialized.
	private static bool initialized = false;

	//! Load all scenarios resources and store the parsed result.
	/*! Loads all assets in the Resources folder and filters all
	the scenarios, which are stored in the static variable availableScenarios. */
	private static void init()
	{
		// Loads every GameObject under Resources/Data/Scenarios; assets without a Scenario
		// component are dropped below.
		folderObjects = Resources.LoadAll(scenarioPath,typeof(GameObject));

		List<Scenario> scenarioList = new List<Scenario>();

		foreach (Object asset in folderObjects)
		{
			GameObject scenarioObject = (GameObject)asset;
			Scenario scenario = scenarioObject.GetComponent<Scenario>();

			if (scenario != null)
			{
				scenarioList.Add(scenario);
			}
		}

		// The array is cached in statics, so it is loaded once per run and shared across scene
		// reloads.
		availableScenarios = scenarioList.ToArray();              
		initialized = true;

	}

	//! Get all the scenarios.
	public static Scenario[] GetAvailableScenarios()
	{
		// Lazy initialisation on first access.
		if (!initialized) init ();

		return availableScenarios;
	}

	//! Gets a scenario for a specific skill.
	public static Scenario GetScenarioForSkill(int skill) {
		Scenario[] scenarios = GetAvailableScenarios();
		List<Scenario> scenariosForSkill = new List<Scenario> ();

		foreach (Scenario s in scenarios) {
			// An empty result list makes Random.Range(0, 0) return 0, and the index below then
			// throws.
			if (s.NeedsSkill(skill)) {
				scenariosForSkill.Add(s);
			}
		}

		// Random.Range with int arguments excludes the upper bound, so any valid index can be
		// chosen.
		Scenario chosenScenario = scenariosForSkill [Random.Range (0, scenariosForSkill.Count)];
		// Works on a copy so the trimmed task list does not change the loaded prefab.
		Scenario instantiatedScenario = Instantiate(chosenScenario);
		Task[] tasks = instantiatedScenario.tasks;
		List<Task> chosenTasks = new List<Task>();

		foreach (Task t in tasks) {
			if (t.filler) chosenTasks.Add(t);
			// Keeps filler tasks plus tasks with this skill as bonus; the Contains check stops a
			// task that is both from being added twice.
			if (t.bonusSkill == skill && !chosenTasks.Contains(t)) chosenTasks.Add(t);
		}

		instantiatedScenario.tasks = chosenTasks.ToArray ();

		return instantiatedScenario;
	}
}
