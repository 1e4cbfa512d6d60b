// Stand-in for the Google Play Games plugin's client configuration (GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder).
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private readonly bool requestEmail;

        private PlayGamesClientConfiguration(Builder builder)
        {
            requestEmail = builder.requestEmail;
        }

        public bool IsRequestingEmail
        {
            get { return requestEmail; }
        }

        /// <summary>
        /// This stub's builder keeps only the email request, while the plugin's offers more
        /// options.
        /// </summary>
        public class Builder
        {
            internal bool requestEmail;

            public Builder RequestEmail()
            {
                requestEmail = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
