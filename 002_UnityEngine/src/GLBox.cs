/*
 * Draws flat coloured quads straight onto the screen with Unity's immediate-mode GL API: a
 * crosshair, filled bars, a three-band button and striped overlays. Every public drawing method
 * starts with StartGL, which builds the shared material and colours on first use, pushes the
 * matrix, switches to a 0-to-1 orthographic space and opens a quad batch. The method then sends
 * vertices in groups of four and ends with GL.End and GL.PopMatrix to match that push. Coordinates
 * are screen fractions, with 0,0 at the bottom left.
 */
using UnityEngine;

public class  GLBox: MonoBehaviour{
	static public bool[] ActiveElements = new bool[100];
	static public Material mat = null;

	public static void Crosshair(){
		StartGL ();

		GL.Color (Color.black);
		// This is a black centre dot 0.002 wide and 0.004 tall, followed by white bars below it (y
		// 0.48 to 0.494), to its right (x 0.504 to 0.516) and to its left (x 0.484 to 0.496). Both
		// axes span 0 to 1, so shapes stretch with the screen's aspect ratio.
		GL.Vertex3 (0.499f, 0.498f, 0.0f);
		GL.Vertex3 (0.501f, 0.498f, 0.0f);
		GL.Vertex3 (0.501f, 0.502f, 0.0f);
		GL.Vertex3 (0.499f, 0.502f, 0.0f);

		GL.Color (Color.white);
		GL.Vertex3 (0.499f, 0.494f, 0.0f);
		GL.Vertex3 (0.501f, 0.494f, 0.0f);
		GL.Vertex3 (0.501f, 0.48f, 0.0f);
		GL.Vertex3 (0.499f, 0.48f, 0.0f);

		GL.Color (Color.white);
		GL.Vertex3 (0.504f, 0.498f, 0.0f);
		GL.Vertex3 (0.516f, 0.498f, 0.0f);
		GL.Vertex3 (0.516f, 0.502f, 0.0f);
		GL.Vertex3 (0.504f, 0.502f, 0.0f);

		GL.Color (Color.white);
		GL.Vertex3 (0.484f, 0.498f, 0.0f);
		GL.Vertex3 (0.496f, 0.498f, 0.0f);
		GL.Vertex3 (0.496f, 0.502f, 0.0f);
		GL.Vertex3 (0.484f, 0.502f, 0.0f);

		GL.End ();
		GL.PopMatrix ();
	}
	public static void UILine(float x, float y, float xs, float ys, Color col){
		StartGL ();

		GL.Color (col);
		GL.Vertex3 (x, y, 0.0f);
		GL.Vertex3 (x+xs, y, 0.0f);
		GL.Vertex3 (x+xs, y+ys, 0.0f);
		GL.Vertex3 (x, y+ys, 0.0f);

		GL.End ();
		GL.PopMatrix ();
	}

	public static void UILine(float x, float y, float xs, float ys){
		StartGL ();

		GL.Color (TrStBlack);
		GL.Vertex3 (x, y, 0.0f);
		GL.Vertex3 (x+xs, y, 0.0f);
		GL.Vertex3 (x+xs, y+ys, 0.0f);
		GL.Vertex3 (x, y+ys, 0.0f);

		GL.End ();
		GL.PopMatrix ();
	}

	public static void UI3Lines(float x, float y, float xs, float ys){
		StartGL ();

		// Dark bands cover the bottom and top quarters, and a gray band covers the middle half.
		// For y 0.2 and ys 0.4, the dark bands span 0.2 to 0.3 and 0.5 to 0.6, and the gray band
		// spans 0.3 to 0.5.
		GL.Color (TrStBlack);
		GL.Vertex3 (x, y, 0.0f);
		GL.Vertex3 (x+xs, y, 0.0f);
		GL.Vertex3 (x+xs, y+ys/4, 0.0f);
		GL.Vertex3 (x, y+ys/4, 0.0f);

		GL.Vertex3 (x, y+(ys * 0.75f), 0.0f);
		GL.Vertex3 (x+xs, y+(ys * 0.75f), 0.0f);
		GL.Vertex3 (x+xs, y+ys, 0.0f);
		GL.Vertex3 (x, y+ys, 0.0f);

		GL.Color (TrStGray);

		GL.Vertex3 (x, y+ys/4, 0.0f);
		GL.Vertex3 (x+xs, y+ys/4, 0.0f);

		GL.Vertex3 (x+xs, y+(ys * 0.75f), 0.0f);
		GL.Vertex3 (x, y+(ys * 0.75f), 0.0f);

		GL.End ();
		GL.PopMatrix ();
	}

	public static void UI3Button(float x, float y){
		StartGL ();

		// The size is fixed at 0.1 wide: a dark trapezoid from y to y+0.0375 that widens upward, a
		// gray strip up to y+0.075, and a dark trapezoid that narrows up to y+0.15.
		GL.Color (TrStBlack);

		GL.Vertex3 (x+0.02f, y, 0.0f);
		GL.Vertex3 (x+0.08f, y, 0.0f);
		GL.Vertex3 (x+0.1f, y+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x, y+(0.075f *0.5f), 0.0f);

		GL.Vertex3 (x, y+(0.075f *0.5f)+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x+0.1f, y+(0.075f *0.5f)+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x+0.08f, y+0.15f, 0.0f);
		GL.Vertex3 (x+0.02f, y+0.15f, 0.0f);

		GL.Color (TrStGray);

		GL.Vertex3 (x, y+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x+0.1f, y+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x+0.1f, y+(0.075f *0.5f)+(0.075f *0.5f), 0.0f);
		GL.Vertex3 (x, y+(0.075f *0.5f)+(0.075f *0.5f), 0.0f);

		GL.End ();
		GL.PopMatrix ();
	}

	public static void CamLines(){
		StartGL ();

		// Draws 101 strips, each 0.01 tall, alternating gray and black at 2% alpha. Strip i covers
		// 0.01*(i-1) to 0.01*i, so strip 0 lies just below the screen and strip 100 fills 0.99 to
		// 1.
		for(int i = 0; i < 101; i ++){
			if(i%2 == 0)
				GL.Color (TrGray);
			else
				GL.Color (TrBlack);

			GL.Vertex3 (0.0f, 0.01f*(i-1), 0.0f);
			GL.Vertex3 (0.0f, 0.01f*i, 0.0f);
			GL.Vertex3 (1.0f, 0.01f*i, 0.0f);
			GL.Vertex3 (1.0f, 0.01f*(i-1), 0.0f);
		}

		GL.End ();
		GL.PopMatrix ();
	}

	public static void CamLinesDark(){
		StartGL ();

		// Uses the same strip layout as CamLines, but with the 60 to 70% alpha colours.
		for(int i = 0; i < 101; i ++){
			if(i%2 == 0)
				GL.Color (TrStGray);
			else
				GL.Color (TrStBlack);

			GL.Vertex3 (0.0f, 0.01f*(i-1), 0.0f);
			GL.Vertex3 (0.0f, 0.01f*i, 0.0f);
			GL.Vertex3 (1.0f, 0.01f*i, 0.0f);
			GL.Vertex3 (1.0f, 0.01f*(i-1), 0.0f);
		}

		GL.End ();
		GL.PopMatrix ();
	}
		
	static public float degRad = 0;

	public static Vector4 TrBlack;
	public static Vector4 TrStBlack;

	public static Vector4 TrGray;
	public static Vector4 TrStGray;

	//Only for material shader. Will not work if material with diff shader
	static public void Init(){
		mat = new Material( Shader.Find("Sprites/Default"));

		TrBlack = new Vector4(0.0f, 0.0f, 0.0f, 0.02f);
		TrStBlack = new Vector4(0.0f, 0.0f, 0.0f, 0.7f);
		TrGray = new Vector4(0.5f, 0.5f, 0.5f, 0.02f);
		TrStGray = new Vector4(0.1f, 0.1f, 0.1f, 0.6f);
	}

	private static void StartGL(){
		if(mat == null)
			Init();

		GL.PushMatrix();
		mat.SetPass( 0 );
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);	
	}
}
