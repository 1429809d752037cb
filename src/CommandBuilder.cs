/*
 * Configures one command element of a service; each terminal method stores the command's
 * parameters and returns the owning ServiceBuilder so the caller can add more elements.
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class CommandBuilder : ElementBuilderBase
    {
        public CommandBuilder(ServiceBuilder serv, uint id)
            : base(serv, id, FapiRequestMode.Command, null)
        {
        }

        public ServiceBuilder WithoutParameters()
        {
            _bitSize = 32;
            _value = new List<uint>();
            // Build returns this empty parameter set as the command value, because a non-null
            // parameter object takes precedence over the value list in CreateCommand.
            _commandParameters = new FapiCommandParameters(new FapiCommandDataDescription[0]);
            return Serv;
        }

        public ServiceBuilder WithParameters(IReadOnlyCollection<FapiCommandDataDescription> parameters)
        {
            _commandParameters = new FapiCommandParameters(parameters);
            return Serv;
        }
    }
}
