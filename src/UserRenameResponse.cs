/*
 * Receives the name and message from the UserRename reply. Both start as empty strings rather than
 * null until ServerResponseParseHelper's parser fills them. The parser is stepped inside a try,
 * and a throwing step is recorded with SetException, which ends parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレイヤーリネームレスポンス
/// </summary>
public class UserRenameResponse : ServerWebResponse
{
	public string name;
	public string message;

		public UserRenameResponse()
	{
	name = string.Empty;
	message = string.Empty;
	__type = "UserRename";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_UserRenameResponse( dictionary, this );
		while ( true ) {
			try {
				if ( !enumerator.MoveNext() ) {
					break;
				}
			} catch( Exception ex ) {
				this.SetException( ex );
				break;
			}
			
			yield return enumerator;
		}
	}

}
