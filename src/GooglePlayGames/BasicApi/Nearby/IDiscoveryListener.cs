namespace GooglePlayGames.BasicApi.Nearby
{
    /** An interface for objetcs the want to hear about endpoints that are discovered or lost */
    public interface IDiscoveryListener
    {
        /**
         * Called when an endpoint is discovered.
         * @param discoveredEndpoint - Information about the endpoint that was discovered.
         */
        void OnEndpointFound(EndpointDetails discoveredEndpoint);


        /**
         * Called when an endpoint is lost (becomes unreachable).
         * @param lostEndpointId - The endpoint that was lost.
         */
        void OnEndpointLost(string lostEndpointId);
    }
}
