/*
 * WCF contract whose three operations are all one-way: the caller sends plugin state, a method
 * call, or a shared-memory section name and size, and never waits.
 */
using System.ServiceModel;

namespace TORRILOR.Api
{
	[ServiceContract]
	public interface ICCFPluginContainerApi
	{
		[OperationContract( IsOneWay = true )]
		void SetPluginState( PluginState state );

		[OperationContract( IsOneWay = true )]
		void DeliverMethodCall( string method, string[] args );

		[OperationContract( IsOneWay = true )]
		void SetSharedMemoryLocation( string sectionName, int width, int height );
	}
}
