/*
 * Holds two private handlers that nothing here calls. One activates each direct child and sends it
 * the "fly" message. The other plays the bow-shot sound effect at 0.25 through the visual manager
 * and throws if no manager is assigned.
 */
using UnityEngine;

public class p2theme1a_arrow_activate : MonoBehaviour
{
    [SerializeField] private visual_manager visualManager;
    [SerializeField] private string bowShotSoundID;

    // ---

    private void enableChildren()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(true);
            // By default, SendMessage logs an error if no component on the child has a `fly`
            // method.
            this.transform.GetChild(i).gameObject.SendMessage("fly");
        }
    }

    // ---

    private void PlayBowShoot()
    {
        if (this.visualManager == null)
        {
            throw new UnityEngine.UnityException("Отсутствует ссылка на скрипт, управляющий воспроизведением звуковых файлов!");
        }

        this.visualManager.playSoundEffect(this.bowShotSoundID, 0.25f);
    }
}
