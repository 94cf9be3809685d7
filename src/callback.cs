/*
 * Hands a finished request's result back to the code that asked for it.
 */
public delegate void callback<T>(T result);
