/// <summary>
/// A scene element that only shows and hides with its clips: a logo, a window or a panel.
/// </summary>
public class UniversalAVComponents : AudioVideoComponent {

	public void Init(){
		InitComponents();
	}
}
