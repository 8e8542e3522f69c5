/*
 * Holds a country, region and city for an IP address and decides whether the logged-in lobby
 * user's location passes comma-separated country lists. IsValid fetches GameLobby from
 * ServiceLocator, turns whichever list applies into a map from country code to its region codes,
 * and compares the user's upper-cased country and region against it. When an excluded list is
 * given it alone decides; the allowed list is consulted only otherwise, and any exception yields
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Model
{
    public class IPLocation
    {
        /// <summary>
        /// Shared instance whose four fields are empty strings.
        /// </summary>
        public static readonly IPLocation Empty = new IPLocation();

        public IPLocation() : this(string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        public IPLocation(string code, string name, string region, string city)
        {
            CountryCode = code;
            CountryName = name;
            Region = region;
            City = city;
        }

        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string Region { get; set; }
        public string City { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}", StringUtil.SafeToString(CountryCode), StringUtil.SafeToString(CountryName), StringUtil.SafeToString(Region), StringUtil.SafeToString(City));
        }

        public static bool IsValid(string excludedCountries, string allowedCountries)
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();

            // With both lists null or empty the check passes without needing a lobby or a
            // logged-in user.
            if (string.IsNullOrEmpty(excludedCountries) && string.IsNullOrEmpty(allowedCountries))
            {
                return true;
            }

            try
            {
                // Any non-empty restriction fails for a missing lobby, a missing or logged-out
                // user, or an empty country code.
                if (lobby == null || lobby.User == null || !lobby.User.IsLoggedIn || string.IsNullOrEmpty(lobby.User.IPLocation.CountryCode))
                {                    
                    return false;
                }

                string currentCountryCode = lobby.User.IPLocation.CountryCode.ToUpper();
                // Both sides of each comparison are upper-cased, so list codes match regardless of
                // case; a null Region throws here and the catch below turns that into false.
                string currentRegionCode = lobby.User.IPLocation.Region.ToUpper();

                if (!string.IsNullOrEmpty(excludedCountries))
                {
                    // Map from country code to the regions listed for it; an empty region stands
                    // for the whole country.
                    Dictionary<string, List<string>> excludedCountriesDictionary = new Dictionary<string, List<string>>();

                    string[] excludedCountriesArray = excludedCountries.Split(',');

                    foreach (string excludedCountry in excludedCountriesArray)
                    {
                        string countryCode = string.Empty;
                        string regionCode = string.Empty;

                        // Each entry is split around "-" into a country part and a region part.
                        StringUtil.LeftAndRightOf(excludedCountry, "-", out countryCode, out regionCode);

                        // Repeated countries share one key that gathers their regions, and a
                        // repeated region is stored once.
                        if (!excludedCountriesDictionary.ContainsKey(countryCode))
                        {
                            excludedCountriesDictionary.Add(countryCode, new List<string>());
                        }

                        if (!excludedCountriesDictionary[countryCode].Contains(regionCode))
                        {
                            excludedCountriesDictionary[countryCode].Add(regionCode);
                        }
                    }

                    //Check if current country is part of excluded countries, if yes then restrict the lobby
                    foreach (var country in excludedCountriesDictionary)
                    {
                        // A country entry whose region is empty excludes that country whole, even
                        // when other entries for it name regions.
                        if ((country.Value.Count == 0 || country.Value.Any(string.IsNullOrEmpty)) && StringUtil.MatchTextAndCase(country.Key.ToUpper(), currentCountryCode))
                        {
                            //Current country is part of excluded country and it has no excluded region
                            return false;
                        }

                        // A country listed only with regions blocks users with no region and users
                        // in a listed region; other regions pass.
                        if (StringUtil.MatchTextAndCase(country.Key.ToUpper(), currentCountryCode))
                        {
                            //Current country is part of excluded country and it has region
                            if (string.IsNullOrEmpty(currentRegionCode))
                            {
                                //Region code=null or empty
                                return false;
                            }

                            foreach (string region in country.Value)
                            {
                                //Current region is part of excluded region
                                if (StringUtil.MatchTextAndCase(region.ToUpper(), currentRegionCode))
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    // With an excluded list present, allowedCountries is never checked: the user
                    // passes unless blocked above.
                    return true;
                }

                if (!string.IsNullOrEmpty(allowedCountries))
                {
                    Dictionary<string, List<string>> allowedCountriesDictionary = new Dictionary<string, List<string>>();

                    string[] allowedCountriesArray = allowedCountries.Split(',');

                    foreach (string allowedCountry in allowedCountriesArray)
                    {
                        string countryCode = string.Empty;
                        string regionCode = string.Empty;

                        StringUtil.LeftAndRightOf(allowedCountry, "-", out countryCode, out regionCode);

                        if (!allowedCountriesDictionary.ContainsKey(countryCode))
                        {
                            allowedCountriesDictionary.Add(countryCode, new List<string>());
                        }

                        if (!allowedCountriesDictionary[countryCode].Contains(regionCode))
                        {
                            allowedCountriesDictionary[countryCode].Add(regionCode);
                        }
                    }

                    foreach (var country in allowedCountriesDictionary)
                    {
                        // An empty region admits the whole country, mirroring the exclusion rule.
                        if ((country.Value.Count == 0 || country.Value.Any(string.IsNullOrEmpty)) && StringUtil.MatchTextAndCase(country.Key.ToUpper(), currentCountryCode))
                        {
                            //Current country is part of allowed country
                            return true;
                        }

                        if (StringUtil.MatchTextAndCase(country.Key.ToUpper(), currentCountryCode))
                        {
                            //Current country is part of allowed country
                            if (string.IsNullOrEmpty(currentRegionCode))
                            {
                                // Unlike the exclusion path, a user without a region is admitted
                                // to a country listed only by region.
                                return true;
                            }

                            foreach (string region in country.Value)
                            {
                                if (StringUtil.MatchTextAndCase(region.ToUpper(), currentRegionCode))
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    // The user's country is not in the allowed list.
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                // Any failure while reading the location or parsing the lists denies access.
                return false;
            }
        }
    }
}
