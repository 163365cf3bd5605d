/*
 * Animates a kicked ball. goal() plays the kick sound and starts the flight. From then on Update
 * moves the ball by speed, in units per second, every frame. Once more than 0.2 seconds have
 * passed since the kick, it plays the goal sound exactly once.
 */
using UnityEngine; //MonoBehaviour

public class p2theme13_ball : MonoBehaviour {
    [SerializeField] private GameObject ball;
    [SerializeField] private Vector2 speed;
    [SerializeField] private string ballKickSoundID;
    [SerializeField] private string goalSoundID;
	[SerializeField] private visual_manager visualManager;

	private bool fly = false, effectStarted = false;
    private float timer;

	/// <summary>
	/// Throws when no visual_manager is assigned, because both sounds are played through it.
	/// </summary>
	public void goal() {
		if(visualManager == null) {
			throw new UnityException("Отсутствует ссылка на скрипт, управляющий воспроизведением звуковых файлов!");
		}
		visualManager.playSoundEffect(ballKickSoundID, 0.25f);
		fly = true;
	}
	
	void Update () {
		if(!fly) {
			return;
		}

        timer += UnityEngine.Time.deltaTime;

		if(timer > 0.2f && !effectStarted) {
			visualManager.playSoundEffect(goalSoundID, 0.25f);
			effectStarted = true;
		}
		ball.transform.position += new Vector3(speed.x, speed.y) * UnityEngine.Time.deltaTime;
	}
}
