/*
 * Requests map area 1 on entry. On success it stores the returned raid event info both in the
 * RaidBossMain singleton and as the scene manager parameter, then lets the base class finish the
 * connection.
 */
using ellania.State;

namespace ellania.RaidBoss
{
    public class DebugRaidEventInfoConnection : ConnectionBaseState
    {
        public override void OnEnter()
        {
            _request( MapAreaRequest.Create( 1 ) );
        }

        protected override void _requestSuccess( ServerWebResponse in_response )
        {
            var result = in_response as MapAreaResponse;
            Singleton<RaidBossMain>.instance.raid_event_data.event_info = result.raid_event_info;

            GameSystem.scene_manager.setParamater( result.raid_event_info );
            
            base._requestSuccess( in_response );
        }
    }
}
