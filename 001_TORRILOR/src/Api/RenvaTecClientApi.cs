/*
 * WCF contract with one request-reply operation that opens a tournament lobby by id.
 */
using System.ServiceModel;

namespace TORRILOR.Api
{
	[ServiceContract]
	public interface RenvaTecClientApi
	{
		[OperationContract]
		void OpenTournamentLobby( int tournamentId );
	}
}
