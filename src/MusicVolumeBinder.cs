/// <summary>
/// Exposes the background music controller singleton's Volume as this binder's RealValue.
/// </summary>
public class MusicVolumeBinder : AbstractFloatValueBinder
{
	protected override float RealValue
	{
		get
		{
			return BackgroundMusicController.GetInstance().Volume;
		}
		set
		{
			BackgroundMusicController.GetInstance().Volume = value;
		}
	}
}
