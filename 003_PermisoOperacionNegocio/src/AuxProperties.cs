/*
 * Holds four string settings, each bound by a JsonProperty attribute to a JSON key that matches
 * its property name when Json.NET reads or writes it.
 */
using Newtonsoft.Json;

namespace PermisoOperacionNegocio
{
    public class AuxProperties
    {
        [JsonProperty(PropertyName = "Aux")]
        public string Aux { get; set; }

        [JsonProperty(PropertyName = "OnChange")]
        public string OnChange { get; set; }

        [JsonProperty(PropertyName = "TickScript")]
        public string TickScript { get; set; }

        [JsonProperty(PropertyName = "ValueScript")]
        public string ValueScript { get; set; }
    }
}
