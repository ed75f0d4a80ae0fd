/// <summary>
/// Turns the buffer slots of a skill or bullet record into buffers.
/// </summary>
public static class ModelOperator
{
    /// <summary>
    /// One entry a slot, null where the slot names no buffer. Each buffer is a copy of its Buffers
    /// row with the slot's parameters.
    /// </summary>
    public static ModelBuffer[] ExtractModel(ModelBufferBase model)
    {
        ModelBuffer[] buffers = new ModelBuffer[ModelBufferBase.MaxBufferCount];
        if (model != null)
        {
            buffers[0] = ExtractBuffer(model.Buffer_1, model.Param_1_1, model.Param_1_2, model.Param_1_3, model.Param_1_4, model.Param_1_5);
            buffers[1] = ExtractBuffer(model.Buffer_2, model.Param_2_1, model.Param_2_2, model.Param_2_3, model.Param_2_4, model.Param_2_5);
            buffers[2] = ExtractBuffer(model.Buffer_3, model.Param_3_1, model.Param_3_2, model.Param_3_3, model.Param_3_4, model.Param_3_5);
        }
        return buffers;
    }

    private static ModelBuffer ExtractBuffer(int bufferId, int param1, int param2, int param3, int param4, int param5)
    {
        if (bufferId <= 0)
        {
            return null;
        }
        ModelBuffer buffer = SceneControl.mSelf != null ? SceneControl.mSelf.BattleCacheContainer.GetModelBuffer(bufferId) : null;
        if (buffer == null)
        {
            buffer = new ModelBuffer();
            buffer.Id = bufferId;
        }
        buffer.Param_1 = param1;
        buffer.Param_2 = param2;
        buffer.Param_3 = param3;
        buffer.Param_4 = param4;
        buffer.Param_5 = param5;
        return buffer;
    }
}
