/*
 * Builds one drawn line from pointer positions, keeping the LineRenderer and EdgeCollider2D in
 * step with a shared point list. Each accepted segment also fills the star progress bar by its
 * length.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Line : MonoBehaviour {

	// Line Creator
	public LineRenderer 	lineRenderer;
	public EdgeCollider2D 	edgeCollider;
	// A series of coordinates
	private List<Vector2>	points;

	// 線を書くこと
	public void UpdateLine(Vector2 mousePosition, GameObject evulationBar){
		// 初めの時
		if (points == null) {
			points = new List<Vector2>();
			// The first point is always accepted, since there is no previous point to test
			// against.
			SetPoint(mousePosition, evulationBar);
			return;
		}
		// 長さ増加（線を書ける限界）
		if (Vector2.Distance(points.Last(), mousePosition) > 0.1f) {
			SetPoint(mousePosition, evulationBar);
		}
	}
		
	//線を書き方
	void  SetPoint(Vector2 point, GameObject evulationBar) {
		if (points.Count > 0) {
			// Collider情報を初期化する（情報を保存する）
			RaycastHit2D hit = Physics2D.Linecast(points.Last(), point, 1 << LayerMask.NameToLayer("LayerLineRenderer"));
			// The new segment is rejected if it crosses a collider on the line-renderer layer. The
			// exceptions are colliders tagged as a vertical bar or an enemy shooter.
			if (hit.collider != null && hit.collider.gameObject.tag != ConstantsManager.TAG_VER_BAR_CHARA && hit.collider.gameObject.tag != ConstantsManager.TAG_Enemy_Shooter) {
				// while touching something, a line will not be written on the surface.
				return;
			}
		}
		points.Add (point);
		lineRenderer.positionCount = points.Count;
		//　線を書かれた場所
		lineRenderer.SetPosition(points.Count - 1, point);

		// 下の文はマウスのスピードだけど、2つ以上にならないと、マウスをホルド時にError起きる
		if (points.Count > 1) {
			// An EdgeCollider2D needs at least two points, so the collider is only updated from
			// the second point onward.
			edgeCollider.points	= points.ToArray ();
		}
		//マウスを動かすと,闇が横切る(Magic Point システム展開）
		if (points != null && (points.Count >= 2)) {
			float distance = (points [points.Count - 1] - points [points.Count - 2]).magnitude;
			// The bar receives five times the new segment's length, so a 0.2-unit segment adds
			// 1.0.
			evulationBar.GetComponent<StarProgressBarHandler> ().UploadProgressBar (distance * 5);
		}
	}

	public bool GetPointValidation () {
		// A line needs at least two points to have any length; a single tap does not count as
		// valid.
		if (points != null && points.Count >= 2 ) {
			return true;
		}
		return false;
	}
}
