/*
 * Neutral base for gasha list items: zero height, an ignored setItem, and a no-op release that
 * GashaAreaList.clearList calls before despawning.
 */
using UnityEngine;
using ellania;

namespace ellania.Gasha
{
public class GashaBaseItem : BaseItem<object>
{
	public override int getHeight(){ return 0; }

	public override void setItem( object in_item ){}
	
	public virtual void release(){}	
		
	#region addopidance AOT Compile error (Temporary approach)
	void _adoidanceAOTCompileError()
	{
		System.Collections.Generic.List<object> ch_list = new System.Collections.Generic.List<object>();
	}
	#endregion	
}
}
