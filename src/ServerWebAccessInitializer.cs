/*
 * Builds the networking objects once at startup and then removes itself. It creates the facade
 * object and, for each SERVER_TYPE value below MAX, a GameObject holding a ServerWebAccessControl
 * and a ServerWebAccessManager that share per-type settings.
 */
using UnityEngine;
/// <summary>
/// サーバー接続環境を初期化する
/// </summary>
public class ServerWebAccessInitializer : MonoBehaviour
{
	void Awake()
	{
        // ウェブアクセスファサードオブジェクトを生成する
        GameObject goFacade = new GameObject( "webaccess_facade" );
        // The facade is parented to this object's parent rather than to this object, so the
        // Destroy at the end, which also destroys children, leaves it in place.
        goFacade.AddComponent<ServerWebRequestFacade>();

        // このインスタンスの親となるよう紐づける
        goFacade.transform.parent = transform.parent;

        // UnityEngine.GameObject作成：ウェブアクセスマネージャ作成
        for ( int i=0; i<(int)SERVER_TYPE.MAX; ++i )
		{
			// UnityEngine.GameObject作成
			GameObject goWebAccessManager = new GameObject( "webaccess_manager_" + (SERVER_TYPE)i );
			
			// ウェブアクセスマネージャ
			ServerWebAccessManager.ConfigParam		oSWAMConfig = new ServerWebAccessManager.ConfigParam();
			
			// ウェブアクセス制御
			ServerWebAccessControl.ConfigParam		oSWACConfig = new ServerWebAccessControl.ConfigParam();
			// Types not listed keep the defaults: no encryption, a null user agent and verbose
			// off.
			switch( (SERVER_TYPE)i )
			{
			case SERVER_TYPE.SIM:	// XHS
				oSWAMConfig.verbose = true;
				oSWACConfig.encryptParam = true;
				oSWACConfig.stUserAgent = ServerDef.userAgent_SIM;
				break;
			case SERVER_TYPE.CHAT:	// XHC
				oSWAMConfig.verbose = false;
				oSWACConfig.encryptParam = false;
				oSWACConfig.stUserAgent = ServerDef.userAgent_CHAT;
				break;
			}

            // The control is initialized first because the manager's Init needs it; if a control
            // for this type is already registered, Init returns null and destroys the new
            // GameObject.
            ServerWebAccessControl cAccesscontrol = goWebAccessManager.AddComponent<ServerWebAccessControl>().Init( (SERVER_TYPE)i, oSWACConfig );
	
			goWebAccessManager.AddComponent<ServerWebAccessManager>().Init( (SERVER_TYPE)i, cAccesscontrol, oSWAMConfig );

			// ネットワークマネージャの親は、ネットワークファサード
			goWebAccessManager.transform.parent = goFacade.transform;
			
		}
        // 削除
        Destroy(gameObject);
    }
}
