/*
 * Turns UI messages into C# events for the friend screen. Its private methods are reached by name
 * through SendMessage, as FriendItem does with "_select", "_profill" and "_goCharacter", and each
 * raises its event only when a handler is subscribed. _select decides between register and
 * unregister from the scene's list type.
 */
using UnityEngine;

namespace ellania.Friend
{
public class FriendEventListener : MonoBehaviour
{
	
	public event System.Action back;
	public event System.Action sort;
	public event System.Action sort_order;
	
	public event RegistEventHandler regist;
	public event RegistEventHandler unregist;
	public event RegistEventHandler pushProfill;
	public event RegistEventHandler goCharacter;
	
	public event System.Action pushOk;
	public event System.Action pushYes;
	public event System.Action pushNo;
	
	public event System.Action popYes;
	public event System.Action popNo;
	
	public event System.Action touchscreen;
	
	/// <summary>
	/// These private handlers are called by name via SendMessage, so renaming one silently breaks
	/// its sender.
	/// </summary>
	void _back() {
		if ( back != null ){	back();	}
	}
	
	void _sort() {
		if ( sort != null ){	sort();	}
	}
	
	void _sort_order() {
		if ( sort_order != null ){	sort_order();	}
	}
	
	private void _select(FriendData in_data) {
		// On the follow list a selection means unfollowing, so it raises unregist; on any other
		// list type it raises regist.
		if ( Singleton<FriendMain>.instance.list_type == ListType.kFollow )
		{
			_unregist( in_data );
			return;
		}
		
		_regist ( in_data );
	}
	
	private void _regist( FriendData in_data ) {
		
		if ( regist != null ){	regist( in_data );	}
	}
	
	private void _unregist (FriendData in_data) {
		
		if ( unregist != null ){	unregist( in_data );	}
	}
	
	/// <summary>
	/// Called by name with "_profill" from FriendItem and forwards to the pushProfill event.
	/// </summary>
	private void _profill( FriendData in_data )
	{
		_pushProfill( in_data );
	}
	
	private void _pushProfill( FriendData in_data )
	{
		if ( pushProfill != null ) { pushProfill( in_data ); }
	}
	
	private void _goCharacter( FriendData in_data )
	{
		if ( goCharacter != null ) { goCharacter( in_data ); }
	}
	
	private void _pushOk() {
		if ( pushOk != null){	pushOk();	}
	}
	
	private void _pushYes() {
		if ( pushYes != null){	pushYes();	}
	}
	
	private void _pushNo() {
		if ( pushNo != null){	pushNo();	}
	}
	
	private void _popYes(){
		if( popYes != null){	popYes();	}
	}
	
	private void _popNo(){
		if( popNo != null){	popNo();	}
	}
	
	private void _screen() {
		if ( touchscreen != null ){	touchscreen();	}
	}
}

}
