global using NetOpcodes_C2SEnum = net_protocol.NetOpcodes_C2SEnum;
global using NetOpcodes_S2CEnum = net_protocol.NetOpcodes_S2CEnum;
