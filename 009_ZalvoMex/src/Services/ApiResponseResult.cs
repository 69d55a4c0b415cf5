namespace ZalvoMex.Services
{
    public class ApiResponseResult<T>
    {
        private readonly ApiResponseStatus _status;

        private readonly T _data;
    }
}
