using System.Collections.Generic;
using UnityEngine;
using Ferr;

#region DataDescriptor Structs

/// <summary>
/// Describes one run of edge segments: the cap and body sprite rects for the edges in the applyTo
/// direction.
/// </summary>
[System.Serializable]
public class Ferr2DT_SegmentDescription
{
	public Ferr2DT_TerrainDirection  applyTo;
	public float zOffset;
	public float yOffset;
	public Rect leftCap;
	public Rect innerLeftCap;
	public Rect rightCap;
	public Rect innerRightCap;
	public Rect[] body;
	
	// Used to show relative position of caps in the editor.
	public float capOffset;
	
	/// <summary>
	/// A new description always starts with one 50x50 body rect at the origin, applied to the top
	/// edge, so body is never empty after construction.
	/// </summary>
	public Ferr2DT_SegmentDescription()
	{
		body = new Rect[] { new Rect(0,0,50,50) };
		applyTo = Ferr2DT_TerrainDirection.Top;
	}
}
#endregion

namespace Ferr
{
	/// <summary>
	/// Replicates the old anonymous compare syntax while preserving Unity build support.
	/// EG:
	/// <pre>
	///	curveList.Sort(delegate (Ferr2D_Path.CurveSegment x, Ferr2D_Path.CurveSegment y)
	///	{
	///		return x.index - y.index;
	///	});
	///	</pre>
	/// becomes
	///	<pre>
	///	curveList.Sort(new LambdaComparer<Ferr2D_Path.CurveSegment>( (x,y) => x.index - y.index ));
	/// </pre>
	/// </summary>
	public class LambdaComparer<T> : IComparer<T>
	{
		/// <summary>
		/// Compare passes straight to this delegate, so it must give a consistent ordering for Sort
		/// to behave.
		/// </summary>
		private readonly System.Func<T, T, int> func;
		
		public LambdaComparer(System.Func<T, T, int> comparerFunc)
		{
			func = comparerFunc;
		}
		
		public int Compare(T x, T y)
		{
			return func(x, y);
		}
	}
}
