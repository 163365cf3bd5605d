/*
 * Runs the world map for one of the two game parts. It reads saved progress from GamePreferences,
 * shows the theme points up to the current theme, and attaches buttons to them that load the
 * matching scene through scene_event_dispatcher. The order of themeScenes is fixed, and child k of
 * each point container stands for themeScenes entry startIndexInThemesArray + k. Start places the
 * theme marker, the walking mouse marker and the trail of trace objects, and when progress was
 * just made it arms an animation. Update then plays greetings, reveals the marker after the unlock
 * animation, moves the mouse and shows traces one by one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class map_episode : AbstractEpisode
{
	/// <summary>
	/// True on the part two map scene: point indexing then starts at secondPartScenesStartIndex,
	/// and the loop in Start does not stop before part two themes.
	/// </summary>
	[SerializeField] private bool weWorkWithSecondMap = false;
	[SerializeField] private GameObject activeThemePointsContainer;
	[SerializeField] private GameObject inactiveThemePointsContainer;
	[SerializeField] private GameObject unlockingAnimated;
	[SerializeField] private GameObject currentThemeMarker;
	[SerializeField] private GameObject currentMouseMarker;
	[SerializeField] private bool deactivateMouseMarker = false;
	/// <summary>
	/// Number of trace children in tracesContainer for each step between consecutive points on this
	/// map, in child order; sumOfTraces adds these up to find where a step's traces begin.
	/// </summary>
	[SerializeField] private int[] tracesNumberBetweenThemes;
	[SerializeField] private GameObject tracesContainer;
	[SerializeField] private GameObject gotoOtherMapButton;
	[SerializeField] private GameObject firstThemeArrow;
	[SerializeField] private visual_manager visualManager;
	[SerializeField] private List<string> greetingsResources;
	/// <summary>
	/// Paired by position with themesForResourcesValues in Start to build themesForResources, the
	/// clip played for a theme on arrival.
	/// </summary>
	[SerializeField] private List<string> themesForResourcesKeys;
	[SerializeField] private List<string> themesForResourcesValues;
	/// <summary>
	/// Themes whose clip plays at once, without a random greeting from greetingsResources first.
	/// </summary>
	[SerializeField] private List<string> themesDoNotGreet;
	/// <summary>
	/// When set, preparePersistentSettings unlocks part two and the last theme instead of reading
	/// saved progress.
	/// </summary>
	[SerializeField] private bool developmentBuildOpenAllScenes = false;
	
	/// <summary>
	/// Offset from a child index in the point containers to a themeScenes index: 0 on the first
	/// map, secondPartScenesStartIndex on the second.
	/// </summary>
	private int startIndexInThemesArray = 0;
	private int currentPart = 0;
	private string currentTheme;
	private Dictionary<string, string> themesForResources = new Dictionary<string, string>();
	private Vector3 mouseInitialPosition;
	private Vector3 mouseTargetPosition;
	private GameObject currentThemeButton;
	/// <summary>
	/// Set by initChangeMapButtons when the button to the other map replaces the current point;
	/// Update then keeps the marker and point hidden.
	/// </summary>
	private bool showMapButton = false;

	/// <summary>
	/// Order matters: entries 0 to 13 are part one themes, entry mapPartTwoArrayIndex is the second
	/// map's own scene, and entries from secondPartScenesStartIndex on are part two themes;
	/// positions here match the child points on each map.
	/// </summary>
	public static string[] themeScenes = {
		"gf_theme1",
		"gf_theme2",
		"gf_theme3",
		"gf_theme4",
		"gf_theme5",
		"gf_theme6",
		"gf_theme7",
		"gf_theme8",
		"gf_theme9",
		"gf_theme10",
		"gf_theme11",
		"gf_theme12",
		"gf_theme13",
		"gf_theme14",
		"map_part_two_scene",
		"gf_p2_theme0",
		"gf_p2_theme1a_cut1",
		"GF_p2theme2_Exposition",
		"gf_p2theme3",
		"gf_p2theme4",
		"gf_p2theme5",
		"gf_p2theme6",
		"gf_p2theme7",
		"gf_p2theme8",
		"gf_p2theme9",
		"gf_p2theme10",
		"gf_p2theme11_cut1_choice",
		"gf_p2theme12_cut1_mouse_walk",
		"gf_p2theme13_cut1",
		"gf_p2theme14_cut1_ladder_up",
		"gf_p2theme15_cut1_on_the_battlements_of_roof",
		"gf_p2theme16_cut1_distincts",
		"gf_p2theme17_cut1",
		"gf_p2theme18_puzzle",
		"gf_p2theme19_cut",
		"gf_p2theme20_cut1",
		"gf_p2theme21_cut_1",
		"gf_p2theme22_cut1a"
	};
	/// <summary>
	/// Keys for values kept in GamePreferences; the current and last played themes are stored as
	/// scene names from themeScenes.
	/// </summary>
	public const string PART_SETTING_STRING = "GF_CURRENT_PART";
	public static readonly string GF_GAME_COMPLETED_SETTING = "GF_GAME_COMPLETED";
	public const string THEME_SETTING_STRING = "GF_CURRENT_THEME";
	public const string LAST_PLAYED_THEME = "GF_LAST_PLAYED_THEME";
	public const string PLAYING_THEME_FIRST_SCENE = "GF_PLAYING_THEME_FIRST_SCENE";
	public const string WE_CAN_PLAY_PART_TWO_INTRO = "GF_WE_CAN_PLAY_PART_TWO_INTRO";
	public const string SHOW_PROGRESS_ANIMATION = "GF_SHOW_PROGRESS_ANIMATION";
	public const int secondPartScenesStartIndex = 15;
	public const int mapPartTwoArrayIndex = 14;
	[SerializeField]  private float mouseMoveDuration = 2.0f;
	[SerializeField]  private float unlockAnimateTime = 1.0f;

	/// <summary>
	/// Returns the direct children in transform order; the maps rely on that order to pair points
	/// with themeScenes entries.
	/// </summary>
	private List<GameObject> childObjectsList(GameObject parent) {
		var list = new List<GameObject>();
		for (int i = 0; i < parent.transform.childCount; i++) {
			list.Add(parent.transform.GetChild(i).gameObject);
		}
		return list;
	}

	/// <summary>
	/// True for any listed scene except the second map's scene; unlisted names give false.
	/// </summary>
	public static bool sceneIsThemeStart(string sceneName) {
		return themeScenes.Any(name => { return name == sceneName && name != "map_part_two_scene"; });
	}

	public static bool IsThemeFromSecondPart(string sceneName)
	{
		// An unlisted name gives -1 and so counts as part one.
		int index = Array.IndexOf(themeScenes, sceneName);
		return index >= secondPartScenesStartIndex;
	}

	/// <summary>
	/// Picks the map scene to return to for a scene. The first part two theme still goes to the
	/// part one map while the part two intro flag is unset or 1; otherwise anything past
	/// mapPartTwoArrayIndex uses the part two map, and the map scene itself or an unlisted name
	/// (index -1) uses part one.
	/// </summary>
	public static string getMapForNextScene(string nextScene) {
		var currentIndex = themeScenes.ToList().FindIndex(name => {
			return name == nextScene;
		});
		bool weWereOnTheMap = GamePreferences.GetInt(WE_CAN_PLAY_PART_TWO_INTRO, 1) == 1 && currentIndex == secondPartScenesStartIndex;
		if (weWereOnTheMap) {
			return "map_part_one_scene";
		}
		if (currentIndex > mapPartTwoArrayIndex) {
			return "map_part_two_scene";
		}
		else {
			return "map_part_one_scene";
		}
	}

	public static bool checkPartTwoAvailable() {
		return GamePreferences.GetInt(PART_SETTING_STRING, 0) == 2;
	}

	/// <summary>
	/// Fills in missing progress and saves it at once. Part is read with default 1 and raised to at
	/// least 1; a saved theme not in themeScenes falls back to the first theme, and a found theme
	/// past the first sets SHOW_PROGRESS_ANIMATION so Start plays the unlock animation.
	/// </summary>
	private void preparePersistentSettings(ref int currentPart, ref string currentTheme) {
		GamePreferences.SetInt (SHOW_PROGRESS_ANIMATION, 0);
		if (developmentBuildOpenAllScenes) {
			currentPart = 2;
			currentTheme = themeScenes [themeScenes.Length - 1];
		}
		else {
			currentPart = GamePreferences.GetInt(PART_SETTING_STRING, 1);

			if (currentPart < 1) {
				currentPart = 1;
			}

			var savedTheme = GamePreferences.GetString(THEME_SETTING_STRING, string.Empty);
			if (savedTheme != string.Empty) {
				var index = themeScenes.ToList().FindIndex(name => {
					return name == savedTheme;
				});
				if (index < 0) {
					index = 0;
				} else if (index > 0) {
					GamePreferences.SetInt(SHOW_PROGRESS_ANIMATION, 1);
				}
				currentTheme = themeScenes[index];
			} else {
				currentTheme = themeScenes[0];
			}
		}
		GamePreferences.SetInt(PART_SETTING_STRING, currentPart);
		GamePreferences.SetString(THEME_SETTING_STRING, currentTheme);
		GamePreferences.Save ();
	}

	/// <summary>
	/// True only when the last played theme sits right before currentThemeIndex in themeScenes. The
	/// first theme and the map scene never qualify; an unknown last theme gives index -1, which
	/// would match 0, but 0 is excluded. On the first map part two indexes are excluded too.
	/// Example: last played gf_theme3 (index 2) with current index 3 gives true.
	/// </summary>
	private bool weNeedToMoveMouseMarker(int currentThemeIndex) {
		var lastPlayedTheme = GamePreferences.GetString(LAST_PLAYED_THEME, string.Empty);
		var pushOnNextTheme = false;
		if (lastPlayedTheme != string.Empty) {
			var index = themeScenes.ToList().FindIndex(name => {
				return name == lastPlayedTheme;
			});
			pushOnNextTheme = ((currentThemeIndex == 0 || currentThemeIndex == mapPartTwoArrayIndex) ? false : (1 + index == currentThemeIndex));
			if (!weWorkWithSecondMap) {
				pushOnNextTheme = pushOnNextTheme && (currentThemeIndex < secondPartScenesStartIndex);
			}
		}
		return pushOnNextTheme;
	}

	// Use this for initialization
	private void Start ()
	{
		// Keys and values are paired by position, so the values list needs at least as many
		// entries as the keys; a repeated key keeps the later value.
		int valueIndex = 0;
		foreach (var keyString in themesForResourcesKeys) {
			themesForResources[keyString] = themesForResourcesValues[valueIndex++];
		}

		// Saved progress is reused as it is; preparePersistentSettings only runs when part or
		// theme was never stored.
		currentPart = GamePreferences.GetInt(PART_SETTING_STRING, 0);
		currentTheme = GamePreferences.GetString(THEME_SETTING_STRING, string.Empty);
		if (currentPart == 0 || currentTheme == string.Empty) {
			preparePersistentSettings (ref currentPart, ref currentTheme);
		}

		if (weWorkWithSecondMap) {
			startIndexInThemesArray = secondPartScenesStartIndex;
		}

		var showProgressAnimation = GamePreferences.GetInt (SHOW_PROGRESS_ANIMATION, 0) == 1;

		var list = themeScenes.ToList();
		var activeThemeIndex = list.FindIndex(scene => { return scene == currentTheme; });
		// A current theme not in themeScenes leaves the map with no markers, buttons or traces set
		// up.
		if (activeThemeIndex < 0) {
			Debug.LogError("Current theme scene not found in map");
			return;
		}

		var themePointsObjectsList = childObjectsList (activeThemePointsContainer);
		bool pushingThroughMap = false;

		// Points up to the current theme are shown and made clickable, and later ones are hidden.
		// On the first map the loop ends before part two themes, so the last child handled is the
		// point for mapPartTwoArrayIndex.
		for (int i = startIndexInThemesArray; i < list.Count; i++) {
			if (!weWorkWithSecondMap) {
				if (i >= secondPartScenesStartIndex) {
					break;
				}
			}
			if (i <= activeThemeIndex) {
				themePointsObjectsList[i - startIndexInThemesArray].SetActive(true);
				// The current point is hidden in both containers and the theme marker stands in
				// for it; on the first map with part two reached, the second map's point takes
				// this role. Unless it is this map's first point, the mouse starts at the previous
				// point and earlier steps' traces are shown. Example: first map, current index 3
				// gives initTracesStart(2) and a mouse start at point 2.
				if (i == activeThemeIndex || (!weWorkWithSecondMap && currentPart > 1 && i == mapPartTwoArrayIndex)) {
					positionMarker(themePointsObjectsList[i - startIndexInThemesArray].transform.position);
					currentThemeButton = themePointsObjectsList[i - startIndexInThemesArray];
					themePointsObjectsList[i - startIndexInThemesArray].SetActive(false);
					childObjectsList(inactiveThemePointsContainer)[i - startIndexInThemesArray].SetActive(false);
					if ((!weWorkWithSecondMap && i > 0) || (weWorkWithSecondMap && i > secondPartScenesStartIndex)) {
						pushingThroughMap = true;
						initTracesStart(i - startIndexInThemesArray - 1);
						setMouseInitialPositionXY(themePointsObjectsList[i - startIndexInThemesArray - 1].transform.position);
					}
				}
				// Each unlocked point gets a button wired to HandleThemeButtonPressed, including
				// the hidden current one, which Update shows again later.
				var b = themePointsObjectsList[i - startIndexInThemesArray].AddComponent<button>();
				b.ButtonPressed += new EventHandler(HandleThemeButtonPressed);
			}
			else {
				themePointsObjectsList[i - startIndexInThemesArray].SetActive(false);
			}
		}
		// With no previous point the marker sits on the first point and the mouse stays put, half
		// its width to the left.
		if (!pushingThroughMap) {
			positionMarkerWhenFirstTheme();
			initMousePositionsAsEqual();
		}
		else {
			calculateTargetPosition();
			initTracesTarget ();
		}

		// Without a fresh step or a pending progress flag, everything is drawn in its final state:
		// the mouse starts at its target and traces are shown through the current step, or none on
		// the map's first point. Otherwise the marker hides behind the unlock animation, and the
		// flag is cleared so the animation plays only once.
		if (!weNeedToMoveMouseMarker(activeThemeIndex) || !(showProgressAnimation)) {
			setDoNotMoveMouse();
			disableTracesAnimation(!(activeThemeIndex == 0 || (activeThemeIndex == secondPartScenesStartIndex && weWorkWithSecondMap)));
			unlockingAnimated.SetActive(false);
		}
		else {
			currentThemeMarker.SetActive(false);
			unlockingAnimated.transform.position = currentThemeMarker.transform.position;
			GamePreferences.SetInt(SHOW_PROGRESS_ANIMATION, 0);
			GamePreferences.Save();
		}

		if (currentThemeMarker.GetComponent<Animator>()) {
			currentThemeMarker.GetComponent<Animator>().enabled = true;
		}
		// Switched off again by moveMouseMarker once mouseMoveDuration has passed.
		switchMouseMarkerAnimation (true);
		initStartMousePosition ();

		if (deactivateMouseMarker) {
			currentMouseMarker.SetActive(false);
		}
		initChangeMapButtons (activeThemeIndex);
	}

	/// <summary>
	/// On the second map its first point is always hidden, and when that point is the current theme
	/// the marker and point give way to the button back to the other map. On the first map, once
	/// the part two intro flag is 0 and the player has reached the second map's point, the last
	/// point, the marker and the button are hidden and the button to the other map appears instead.
	/// </summary>
	private void initChangeMapButtons(int activeTheme) {
		var list = childObjectsList(activeThemePointsContainer);

		if (weWorkWithSecondMap) {
			gotoOtherMapButton.SetActive(true);
			list[0].SetActive(false);
			if (activeTheme == startIndexInThemesArray) {
				currentThemeMarker.SetActive(false);
				currentThemeButton.SetActive(false);
				showMapButton = true;
			}
		}
		else {
			var weStillHaveQuestionAboutPartTwoIntro = (GamePreferences.GetInt(WE_CAN_PLAY_PART_TWO_INTRO, 1) == 1);
			if (!weStillHaveQuestionAboutPartTwoIntro && activeTheme >= mapPartTwoArrayIndex) {
				gotoOtherMapButton.SetActive(true);
				list[list.Count - 1].SetActive(false);
				currentThemeMarker.SetActive(false);
				currentThemeButton.SetActive(false);
				showMapButton = true;
			}
			else {
				gotoOtherMapButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Counts the trace children in the first tracesThemeIndex steps, which is also the child index
	/// where that step's traces begin. Example: {3, 4, 2} with index 2 gives 7.
	/// </summary>
	private int sumOfTraces(int tracesThemeIndex) {
		int result = 0;
		for (int i = 0; i < tracesThemeIndex; i++) {
			result += tracesNumberBetweenThemes[i];
		}
		return result;
	}

	private int tracesStartIndex = 0;
	/// <summary>
	/// Records the step being drawn and shows exactly the traces of all earlier steps, hiding the
	/// rest.
	/// </summary>
	private void initTracesStart(int startTheme) {
		tracesStartIndex = startTheme;
		var lastGreenTrace = sumOfTraces(tracesStartIndex);
		for (int i = 0; i < tracesContainer.transform.childCount; i++) {
			tracesContainer.transform.GetChild(i).gameObject.SetActive(i < lastGreenTrace);
		}
	}

	private void initTracesTarget() {
		animateTraces = true;
	}

	/// <summary>
	/// Stops the per-frame trace animation and draws the traces in their final state, through the
	/// current step when initNextStep is true.
	/// </summary>
	private void disableTracesAnimation(bool initNextStep) {
		animateTraces = false;
		if (initNextStep) {
			initTracesStart(tracesStartIndex + 1);
		}
		else {
			initTracesStart(tracesStartIndex);
		}
	}

	private bool animateTraces = true;
	private float mouseMoveTimeCounter = 0.0f;
	private int currentTrace = 0;
	private float traceTimeCounter = 0.0f;
	/// <summary>
	/// Moves the mouse marker by linear interpolation from mouseInitialPosition to
	/// mouseTargetPosition over mouseMoveDuration seconds. Once time is up its animator is switched
	/// off on every later frame. Example: a duration of 2 with 0.5 s elapsed puts it a quarter of
	/// the way.
	/// </summary>
	private void moveMouseMarker() {
		mouseMoveTimeCounter += Time.deltaTime;
		if (mouseMoveTimeCounter < mouseMoveDuration) {
			var currentTargetPosition = Vector3.Lerp (mouseInitialPosition, mouseTargetPosition, (mouseMoveTimeCounter / mouseMoveDuration));
			// A current x greater than the next x means moving left, which needs a negative x
			// scale; moving right needs a positive one.
			if (currentMouseMarker.transform.position.x - currentTargetPosition.x > 0.0f) {
				if (currentMouseMarker.transform.localScale.x > 0.0f) {
					currentMouseMarker.transform.localScale = new Vector3(-currentMouseMarker.transform.localScale.x, currentMouseMarker.transform.localScale.y, currentMouseMarker.transform.localScale.z);
				}
			}
			else if (currentMouseMarker.transform.position.x - currentTargetPosition.x < 0.0f) {
				if (currentMouseMarker.transform.localScale.x < 0.0f) {
					currentMouseMarker.transform.localScale = new Vector3(-currentMouseMarker.transform.localScale.x, currentMouseMarker.transform.localScale.y, currentMouseMarker.transform.localScale.z);
				}
			}
			currentMouseMarker.transform.position = currentTargetPosition;
			// Touching the theme marker's bounds sets the counter to the full duration, so the
			// walk ends where the mouse stands rather than at the target.
			if (currentMouseMarker.GetComponent<Renderer>().bounds.Intersects(currentThemeMarker.GetComponent<Renderer>().bounds)) {
				mouseMoveTimeCounter = mouseMoveDuration;
			}
		}
		else {
			switchMouseMarkerAnimation (false);
		}
	}

	private void switchMouseMarkerAnimation(bool on) {
		if (currentMouseMarker.GetComponent<Animator>()) {
			currentMouseMarker.GetComponent<Animator>().enabled = on;
		}
	}

	private void initStartMousePosition() {
		currentMouseMarker.transform.position = mouseInitialPosition;
	}

	private void setDoNotMoveMouse() {
		mouseInitialPosition = mouseTargetPosition;
	}

	/// <summary>
	/// Keeps the mouse marker's own depth, so only x and y come from the point.
	/// </summary>
	private void setMouseInitialPositionXY(Vector3 position) {
		mouseInitialPosition = position;
		mouseInitialPosition.z = currentMouseMarker.transform.position.z;
	}

	/// <summary>
	/// Only x and y follow the point; the marker keeps its depth.
	/// </summary>
	private void positionMarker(Vector3 positionOfPoint) {
		currentThemeMarker.transform.position = new Vector3 (positionOfPoint.x, positionOfPoint.y, currentThemeMarker.transform.position.z);
	}

	private void initMousePositionsAsEqual() {
		// Places the mouse left of the marker by half its rendered width, at the same height, and
		// makes start and target equal so it does not walk.
		mouseInitialPosition = new Vector3 (currentThemeMarker.transform.position.x - currentMouseMarker.GetComponent<Renderer>().bounds.size.x / 2.0f, currentThemeMarker.transform.position.y, currentMouseMarker.transform.position.z);
		mouseTargetPosition = mouseInitialPosition;
	}

	private void positionMarkerWhenFirstTheme() {
		var list = childObjectsList(activeThemePointsContainer);
		positionMarker(list[0].transform.position);
		list[0].SetActive(true);
	}

	/// <summary>
	/// Start plus the distance times the direction works out to the marker's x and y at the mouse's
	/// depth, so the walk ends on the current marker.
	/// </summary>
	private void calculateTargetPosition() {
		var v = new Vector3 (currentThemeMarker.transform.position.x, currentThemeMarker.transform.position.y, currentMouseMarker.transform.position.z);
		mouseTargetPosition = mouseInitialPosition + (v - mouseInitialPosition).magnitude * (v - mouseInitialPosition).normalized;
	}

	void HandleThemeButtonPressed (object sender, EventArgs e)
	{
		var list = childObjectsList(activeThemePointsContainer);
		// The sender is matched by reference against the points; child n loads themeScenes entry n
		// + startIndexInThemesArray. On the first map, while showMapButton is false, the second
		// map's point loads the first part two theme instead: n 14 loads index 15.
		int n = list.FindIndex(go => { return ReferenceEquals(go, sender); });
		if (n > -1)
		{
			var numberOfScene = n + startIndexInThemesArray;
			if (!showMapButton && n == mapPartTwoArrayIndex && !weWorkWithSecondMap) {
				numberOfScene++;
			}
			scene_event_dispatcher.SetupNextSceneLoad (themeScenes[numberOfScene], 0.0f, true);
			scene_event_dispatcher.RequestSceneChange ();
		}
	}

	private bool isGameCompleted() {
		return GamePreferences.GetInt (GF_GAME_COMPLETED_SETTING, 0) == 1;
	}

	private bool firstMapRunCheck = true;
	private bool playingGreeting = false;
	private string currentGreeting;
	private float timer = 0.0f;
	// Update is called once per frame
	void Update ()
	{
		// The first frame only picks what to play: a welcome on a completed second map, a one-time
		// hint when the scene holds a signal_first_map_run object, or else the current theme's
		// clip, preceded by a random greeting unless the theme is in themesDoNotGreet.
		if (firstMapRunCheck) {
			firstMapRunCheck = false;
			if (isGameCompleted() && weWorkWithSecondMap) {
				currentThemeMarker.SetActive(false);
				unlockingAnimated.SetActive(false);
				currentThemeButton.SetActive(true);
				
				visualManager.play ("welcome_back", 0.0f, float.MaxValue);
			}
			else {
				var marker = GameObject.Find("signal_first_map_run");
				if (marker) {
					Destroy(marker); /*switch off marker of the first start*/
					firstThemeArrow.SetActive(true);
					
					visualManager.play ("hint_p1map1", 0.0f, float.MaxValue);
					
					GamePreferences.SetString(PLAYING_THEME_FIRST_SCENE, "gf_theme1");
					GamePreferences.Save();
				} else if (themesForResources.ContainsKey(currentTheme)) {
					if (themesDoNotGreet.Find(s => s == currentTheme) != null) {
						visualManager.play (themesForResources [currentTheme], 0.0f, float.MaxValue);
					} else {
						// Random.Range with int bounds excludes the upper bound, so any greeting
						// in the list can be picked.
						currentGreeting = greetingsResources [UnityEngine.Random.Range(0, greetingsResources.Count)];
						visualManager.play (currentGreeting, 0.0f, float.MaxValue);
						playingGreeting = true;
					}
				}
			}
		} else {
			// When the greeting has finished, the theme's own clip follows.
			if (playingGreeting && !visualManager.isPlaying(currentGreeting)) {
				playingGreeting = false;
				visualManager.play (themesForResources [currentTheme], 0.0f, float.MaxValue);
			}
			timer += Time.deltaTime;
			// After unlockAnimateTime the unlock animation gives way to the marker and the current
			// point; this runs on every later frame. On a completed second map the marker stays
			// hidden.
			if (timer > unlockAnimateTime) {
				unlockingAnimated.SetActive(false);
				if (!showMapButton) {
					if (!isGameCompleted() || !weWorkWithSecondMap) {
						currentThemeMarker.SetActive(true);
					}
					currentThemeButton.SetActive(true);
				}
			}
			if (!deactivateMouseMarker) {
				moveMouseMarker();
			}
			// Shows the current step's traces one at a time, starting at the child after all
			// earlier steps and spaced so they take about mouseMoveDuration in all. Example: a
			// duration of 2 with 4 traces shows one every 0.5 s.
			if (animateTraces) {
				int numberOfCurrentTraces = tracesNumberBetweenThemes[tracesStartIndex];
				if (currentTrace < numberOfCurrentTraces) {
					if (traceTimeCounter > (mouseMoveDuration / numberOfCurrentTraces)) {
						tracesContainer.transform.GetChild(sumOfTraces(tracesStartIndex) + currentTrace++).gameObject.SetActive(true);
						traceTimeCounter = 0.0f;
					}
				}
				else {
					animateTraces = false;
				}
				traceTimeCounter += Time.deltaTime;
			}
		}
	}
}
