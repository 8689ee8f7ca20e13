/*
 * Storage contract to load, update and reset the user profile.
 */
using Model;

public interface IProfileRequestStrategy
{
    ModelProfile LoadUserProfile();
    void UpdateUserProfile(ModelProfile profileModel);
    void ResetUserProfile();
}
