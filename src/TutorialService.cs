/*
 * Keeps a per-scene tutorial-completed flag in GamePreferences under a key built from the scene's
 * enum number; any nonzero stored value means completed, and resetting deletes the keys of the
 * four listed scenes.
 */
using System;

public class TutorialService {
    public static void ResetTutorial () {
        scenes_enum[] scenesWithTutorial = new scenes_enum[]{
            scenes_enum.P1_1,
            scenes_enum.P1_1_angles,
            scenes_enum.MainMenu,
            scenes_enum.Castle,
        };
        foreach (scenes_enum scene in scenesWithTutorial) {
            GamePreferences.DeleteKey(GetKey(scene));
        }
    }

    public static bool IsCompletedIn (scenes_enum scene) {
	    return GamePreferences.GetInt(GetKey(scene), fallbackValue: 0) != 0;
	}

	public static void SetCompletedIn (scenes_enum scene) {
		GamePreferences.SetInt(GetKey(scene), value: 1);
	}

	static String GetKey (scenes_enum scene) {
		return "tutorial_scene_" + (int)scene;
	}
}
