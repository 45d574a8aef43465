using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// The targeting that an ad request carries, made with its Builder.
    public class AdRequest
    {
        public List<string> Keywords { get; private set; }
        public Gender Gender { get; private set; }

        private AdRequest(Builder builder)
        {
            Keywords = new List<string>(builder.keywords);
            Gender = builder.gender;
        }

        public class Builder
        {
            internal List<string> keywords = new List<string>();
            internal Gender gender = Gender.Unknown;

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                this.gender = gender;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(this);
            }
        }
    }
}
