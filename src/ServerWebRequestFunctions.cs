/*
 * Holds the two factory delegates for one command. The facade calls ReqFactoryDelegate to build
 * the request, passing this same object as funcs, and later calls RespFactoryDelegate through the
 * request's m_FuncObj to build the object the JSON is parsed into.
 */
using UnityEngine;

/// <summary>
/// ServerWebRequest と ServerWebResponse を生成するデリゲートをまとめたデータ
/// コマンド単位に生成するデリゲートを格納したデータをマッピングして、受信時に解析を実行するデータ（Factoryパターン）
/// </summary>
public abstract class ServerWebRequestFunctions
{
	/// <summary>リクエスト 生成Delegate</summary>
	public ServerWebRequestFactoryDelegate ReqFactoryDelegate;
	
	/// <summary>リプライ 生成Delegate</summary>
	public ServerResponseFactoryDelegate RespFactoryDelegate;

	// 各サーバリエクエストの生成メソッドの指定
	public delegate ServerWebResponse ServerResponseFactoryDelegate();
	public delegate ServerWebRequest ServerWebRequestFactoryDelegate(
	                    ServerResponseDelegate             rspDelegate,
	                    ServerResponseDelegate             rspErrDelegate,
						ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
						ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		                ServerWebRequestFunctions 				funcs);
}
