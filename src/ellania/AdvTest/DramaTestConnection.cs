/*
 * PlayMaker state for the drama test. On entering, it points server communication at the test
 * server path and sends a login request, or skips to the success handler when login_ is set.
 * Success enters the adventure.
 */
using HutongGames.PlayMaker;

namespace ellania.AdvTest
{
	[ActionCategory("AdvTest")]
	public class DramaTestConnection : ellania.State.ConnectionBaseState
	{
		static bool login_ = false;

		public override void OnEnter()
		{                
			if (!login_) {

				ServerComm.SetRootURL(Singleton<DramaTestConnectionMain>.instance.server_path);
				ServerComm.SetURL(Singleton<DramaTestConnectionMain>.instance.server_path);

				NetworkContext.isStaging = true;

				// Request を発行
				_request(LoginRequest.Create(ServerComm.GetAccountID(),
					"secure_id",
					"0.0.1",
					ServerComm.GetUUID(),
					0,
					0,
					string.Empty,
					string.Empty
				));
			}
			else {    
				_requestSuccess(null);
			}
		}

		override protected void _requestSuccess(ServerWebResponse in_response)
		{ 
			//要求した通信が成功した時の処理.
			Singleton<DramaTestConnectionMain>.instance.gotoAdventure();
		}

	}
}
