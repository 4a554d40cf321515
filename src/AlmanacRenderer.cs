/*
 * Draws an almanac window, toggled by a key, that shows one page of item icons at a time. The four
 * colour buttons pick a page by setting the index range from _minCount up to _maxCount as running
 * totals of the first four group sizes in Util.sprites_assets. That range indexes
 * Util.items_storage and both texture arrays by position, so all of them must share one order.
 * Each item shows its discovered texture if it was discovered or delivered, else the undiscovered
 * one, with its stored count beside it.
 */
using UnityEngine;
using System.Linq;

public class AlmanacRenderer : MonoBehaviour {

	public KeyCode almanacButton;
	public Texture background;

	private bool _render;
	private Rect _almanacWindow = new Rect(0, 0, 600, 600);
	private int _page;
	private int _count;
	private int _maxCount;
	private int _minCount;
	private bool _endedIconRow;

	void Start(){
		_render = false;
		_page = 0;
		_minCount = 0;
		// Opens on the first group, which covers index 0 up to its size.
		_maxCount = Util.sprites_assets.ElementAt(0).Value.Count;
	}

	void OnGUI(){
		if(_render){
			GUI.Window(0, _almanacWindow, renderAlmanac, "Almanac");
		}
	}

	void renderAlmanac(int windowID){
		GUI.DrawTexture(new Rect(0, 0, Screen.width - 50, Screen.height - 50), background);

		if(GUI.Button(new Rect(42,6,36,36),"Brown")){
			_page = 0;
			_minCount = 0;
			_maxCount = Util.sprites_assets.ElementAt(0).Value.Count;
		}

		if(GUI.Button(new Rect(42,44,36,36),"Grey")){
			_page = 1;
			_minCount = Util.sprites_assets.ElementAt(0).Value.Count;
			_maxCount = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count;
		}

		if(GUI.Button(new Rect(42,81,36,36),"Silver")){
			_page = 2;
			// With group sizes 10, 8 and 6, the Silver page covers indices 18 to 23.
			_minCount = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count;
			_maxCount = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count;
		}

		if(GUI.Button(new Rect(42,118,36,36),"Gold")){
			_page = 3;
			_minCount = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count;
			_maxCount = Util.sprites_assets.ElementAt(0).Value.Count + Util.sprites_assets.ElementAt(1).Value.Count + Util.sprites_assets.ElementAt(2).Value.Count + Util.sprites_assets.ElementAt(3).Value.Count;
		}

		GUI.BeginGroup(new Rect(100, 60, 500, 400));
		GUILayout.BeginArea(new Rect(0, 0, 500, 400));
		GUILayout.BeginVertical();

		_count = 0;

		for(int i = _minCount; i < _maxCount; i++){
			_count++;
			_endedIconRow = false;
			
			// The first row opens with the page's first icon; later rows open right after the
			// previous one closes.
			if(i == _minCount) { GUILayout.BeginHorizontal(); }

			Texture2D texture2d;

			if(Util.items_storage.Keys.ElementAt(i).discovered == true || Util.items_storage.Keys.ElementAt(i).delivered == true){
				texture2d = Util.texture_discovered_assets[i];
			}
			else{
				texture2d = Util.texture_undiscovered_assets[i];
			}

			GUILayout.Box(texture2d, GUILayout.Width(75), GUILayout.Height(75));

			GUILayout.TextField(Util.items_storage.Values.ElementAt(i).ToString());

			// Starts a new row after every five icons, unless that icon was the last.
			if(_count % 5 == 0 && i < _maxCount - 1){
				_endedIconRow = true;
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			}
			
		}

		// The last row is still open here, as no new row is started after the last icon.
		if(!_endedIconRow){ GUILayout.EndHorizontal(); }
		

		GUILayout.EndVertical();
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	/// <summary>
	/// Reopening sets _page back to 0, but the index bounds stay on the last chosen page.
	/// </summary>
	void ToggleWindow(){
		if(_render){
			_render = false;
		}
		else{
			_render = true;
			_page = 0;
		}
	}

	void Update() {
		if (Input.GetKeyDown(almanacButton))
		{
			ToggleWindow();
		}
	}
}
