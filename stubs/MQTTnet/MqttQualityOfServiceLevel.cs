// Stand-in for the MQTTnet library (its served builds have no net48 target): only the QoS enum
// that SP_MSL_Machine passes to ICClient.Publish. The numbers are the QoS levels of MQTT.
namespace MQTTnet.Protocol
{
    public enum MqttQualityOfServiceLevel
    {
        AtMostOnce = 0
    }
}
