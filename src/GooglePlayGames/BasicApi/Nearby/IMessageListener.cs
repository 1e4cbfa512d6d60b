namespace GooglePlayGames.BasicApi.Nearby
{
    /** An interface for an object that wishes to receive messages sent from another endpoint */
    public interface IMessageListener
    {
        /**
         * Called when a message is received from another endpoint.
         *
         * @param remoteEndpointId - The endpoint that sent this message.
         * @param data - The message that was sent.
         * @param isReliableMessage - identifies whether a message was sent reliably or not.
         */
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /**
         * Called when the connection to a remote endpoint has disconnected.
         * @param remoteEndpointId - The endpoint that was disconnected.
         */
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
