public struct IosBridgeTemp
{}
