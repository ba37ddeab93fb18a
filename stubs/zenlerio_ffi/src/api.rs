//! The exported functions: sign-in and accounts, the room list, rooms and their timelines.

use std::path::Path;

use crate::core::*;
use crate::ffi::*;
use crate::wire::{encode, encode_vec, Reader, Writer};

pub fn string_value(s: String) -> Value {
    Value::Buf(RustBuffer::from_vec(s.into_bytes()))
}

pub fn buf(f: impl FnOnce(&mut Writer)) -> Value {
    Value::Buf(encode(f))
}

pub fn strings(b: RustBuffer) -> Vec<String> {
    reader(b).seq(|r| r.string())
}

pub fn bytes(b: RustBuffer) -> Vec<u8> {
    reader(b).bytes()
}

// -- top-level functions ------------------------------------------------------------------------

const DEFAULT_SERVER: &str = "http://localhost:8008";

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_default_server(_status: &mut RustCallStatus) -> RustBuffer {
    RustBuffer::from_vec(DEFAULT_SERVER.as_bytes().to_vec())
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_func_core_version(_status: &mut RustCallStatus) -> RustBuffer {
    RustBuffer::from_vec(format!("{} (stand-in)", env!("CARGO_PKG_VERSION")).into_bytes())
}

/// A server address is an optional http(s) scheme, a host of letters, digits, dots and dashes,
/// and an optional port. The stand-in serves its default server alone: another host answers nothing.
fn parse_server(input: &str) -> Res<(String, String)> {
    let input = input.trim();
    let rest = match input.split_once("://") {
        Some((scheme, rest)) if scheme == "http" || scheme == "https" => rest,
        Some(_) => return err(SERVER_NOT_FOUND, format!("{input} is not a server address")),
        None => input,
    };
    let authority = rest.trim_end_matches('/');
    let (host, port) = match authority.split_once(':') {
        Some((host, port)) => (host, Some(port)),
        None => (authority, None),
    };
    let host_ok = !host.is_empty() && !host.starts_with(['.', '-']) && !host.ends_with(['.', '-'])
        && host.chars().all(|c| c.is_ascii_alphanumeric() || c == '.' || c == '-');
    let port_ok = port.map(|p| !p.is_empty() && p.len() <= 5 && p.chars().all(|c| c.is_ascii_digit())).unwrap_or(true);
    if !host_ok || !port_ok {
        return err(SERVER_NOT_FOUND, format!("{input} is not a server address"));
    }
    if authority.to_lowercase() != DEFAULT_SERVER.split("://").nth(1).unwrap_or_default() {
        return err(SERVER_NOT_FOUND, format!("no server answers at {input}"));
    }
    Ok((host.to_lowercase(), DEFAULT_SERVER.to_string()))
}

async_export!(uniffi_zenlerio_ffi_fn_func_check_server(server: RustBuffer) {
    let (host, url) = parse_server(&text(server))?;
    Ok(buf(|w| { w.string(&host); w.string(&url); }))
});

fn new_client(state: &mut State, store: String, server: String) -> u64 {
    let id = next_id();
    state.clients.insert(id, Client { user: None, server, store, device: format!("DEVICE{id}"), token: None, sync: 1 });
    state.handle(Obj::Client(id))
}

async_export!(uniffi_zenlerio_ffi_fn_func_create_client(data_dir: RustBuffer, passphrase: RustBuffer, server: RustBuffer) {
    let store = text(data_dir);
    let _passphrase = reader(passphrase).opt_string();
    let server = match reader(server).opt_string() {
        Some(server) => parse_server(&server)?.1,
        None => DEFAULT_SERVER.to_string(),
    };
    let _ = std::fs::create_dir_all(&store);
    with(|s| Ok(Value::U64(new_client(s, store, server))))
});

/// What a saved session holds: the account, its device, its server and its access token.
fn session_text(user: &str, device: &str, server: &str, token: &str) -> String {
    format!("{user}\n{device}\n{server}\n{token}")
}

const ACCOUNT_FILE: &str = "stand-in-account";

/// What a restore needs, kept in the store with the session: the profile with its picture, the
/// password's salted hash, the preferences, and the app lock with its PIN's hash and failed tries.
fn write_account(w: &mut Writer, s: &State, session: &str, u: &User) {
    w.string(session);
    w.string(&u.display_name);
    w.opt(u.avatar.as_ref().and_then(|a| s.media.get(a).map(|m| (a, m))), |w, (a, m)| { w.string(a); w.bytes(m); });
    w.opt_string(u.password.as_deref());
    write_prefs(w, &u.prefs);
    w.opt_string(u.lock.pin.as_deref());
    crate::security::write_lock(w, &u.lock);
}

/// Writes each signed-in client's account to its store when it changed, so a session survives a
/// restart of the process.
pub fn persist(s: &mut State) {
    let mut changed = Vec::new();
    for c in s.clients.values().filter(|c| !c.store.is_empty()) {
        let (Some(user), Some(token)) = (&c.user, &c.token) else { continue };
        let Some(u) = s.users.get(user) else { continue };
        let bytes = encode_vec(|w| write_account(w, s, &session_text(user, &c.device, &c.server, token), u));
        if s.saved.get(&c.store) != Some(&bytes) {
            changed.push((c.store.clone(), bytes));
        }
    }
    for (store, bytes) in changed {
        let _ = std::fs::write(Path::new(&store).join(ACCOUNT_FILE), &bytes);
        s.saved.insert(store, bytes);
    }
}

async_export!(uniffi_zenlerio_ffi_fn_func_restore_client(session: RustBuffer, data_dir: RustBuffer, passphrase: RustBuffer) {
    let session = text(session);
    let store = text(data_dir);
    let _passphrase = reader(passphrase).opt_string();
    let parts: Vec<&str> = session.split('\n').collect();
    let [user, device, server, token] = parts[..] else {
        return err(INVALID_SESSION, "the saved session cannot be read");
    };
    with(|s| {
        if !s.users.contains_key(user) {
            // After a restart the account comes back from the store, when it is the same one.
            let mut r = Reader::new(std::fs::read(Path::new(&store).join(ACCOUNT_FILE)).unwrap_or_default());
            if r.string() != session {
                return err(INVALID_SESSION, "the session is not known to the server");
            }
            let mut account = User::new(user, None, &r.string());
            if let Some((url, data)) = r.opt(|r| (r.string(), r.bytes())) {
                s.media.insert(url.clone(), data);
                account.avatar = Some(url);
            }
            account.password = r.opt_string();
            account.prefs = read_prefs(&mut r);
            let pin = r.opt_string();
            r.bool(); // whether the lock is on, which the PIN's hash already tells
            account.lock = AppLock { pin, biometrics: r.bool(), timeout: r.u32(), blocked_until: r.u64(), wipe: r.bool(), failed: r.u32() };
            account.devices.push(Device { id: device.to_string(), name: None, token: token.to_string(), last_seen: now_ms(), verified: false });
            s.users.insert(user.to_string(), account);
        }
        if !s.user(user)?.devices.iter().any(|d| d.token == token) {
            return err(INVALID_SESSION, "the session has ended");
        }
        let handle = new_client(s, store.clone(), server.to_string());
        let Obj::Client(id) = s.handles[&handle] else { unreachable!() };
        let client = s.clients.get_mut(&id).unwrap();
        client.user = Some(user.to_string());
        client.device = device.to_string();
        client.token = Some(token.to_string());
        Ok(Value::U64(handle))
    })
});

// -- objects --------------------------------------------------------------------------------------

object_lifetime!(uniffi_zenlerio_ffi_fn_clone_pockyclient, uniffi_zenlerio_ffi_fn_free_pockyclient);
object_lifetime!(uniffi_zenlerio_ffi_fn_clone_roomtimeline, uniffi_zenlerio_ffi_fn_free_roomtimeline);
object_lifetime!(uniffi_zenlerio_ffi_fn_clone_taskhandle, uniffi_zenlerio_ffi_fn_free_taskhandle);

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_taskhandle_cancel(ptr: u64, status: &mut RustCallStatus) {
    call(status, || with(|s| {
        if let Obj::Task(id) = s.take(ptr)? {
            s.cancel_task(id);
        }
        Ok(())
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_taskhandle_is_finished(ptr: u64, status: &mut RustCallStatus) -> i8 {
    call(status, || with(|s| match s.take(ptr)? {
        Obj::Task(id) => Ok(s.tasks.get(&id).map(|t| t.finished).unwrap_or(true) as i8),
        _ => err(OTHER, "not a task"),
    }))
}

// -- accounts ---------------------------------------------------------------------------------------

/// Signs the client in and returns the session to save, as export_session gives it.
fn sign_in(s: &mut State, client: u64, user: &str, device_name: &str) -> Res<String> {
    let token = format!("{:x}{:x}", next_id(), now_ms());
    let device = s.clients[&client].device.clone();
    s.user_mut(user)?.devices.push(Device { id: device, name: Some(device_name.to_string()), token: token.clone(), last_seen: now_ms(), verified: false });
    let c = s.clients.get_mut(&client).unwrap();
    c.user = Some(user.to_string());
    c.token = Some(token.clone());
    Ok(session_text(user, &c.device, &c.server, &token))
}

/// "@alice:host" or plain "alice", which means that name on the client's server.
pub fn user_id(name: &str, server: &str) -> String {
    let name = name.trim();
    if name.starts_with('@') && name.contains(':') {
        name.to_lowercase()
    } else {
        format!("@{}:{}", name.trim_start_matches('@').to_lowercase(), host_of(server))
    }
}

async_export!(uniffi_zenlerio_ffi_fn_method_pockyclient_login(ptr: u64, username: RustBuffer, password: RustBuffer, device: RustBuffer) {
    let (username, password, device) = (text(username), text(password), text(device));
    with(|s| {
        let client = s.client(ptr)?;
        let id = user_id(&username, &s.server_of(client));
        match s.users.get(&id) {
            Some(user) if user.password.as_deref().map_or(false, |hash| crate::security::secret_matches(hash, &password)) => {}
            _ => return err(INVALID_CREDENTIALS, "wrong user name or password"),
        }
        Ok(string_value(sign_in(s, client, &id, &device)?))
    })
});

async_export!(uniffi_zenlerio_ffi_fn_method_pockyclient_register(ptr: u64, username: RustBuffer, password: RustBuffer, invite: RustBuffer, device: RustBuffer) {
    let (username, password, invite, device) = (text(username), text(password), text(invite), text(device));
    with(|s| {
        let client = s.client(ptr)?;
        if invite.trim().is_empty() {
            return err(INVALID_INVITE_CODE, "an invitation code is needed");
        }
        let local = username.trim().trim_start_matches('@').to_lowercase();
        if local.is_empty() || !local.chars().all(|c| c.is_ascii_alphanumeric() || "._-".contains(c)) {
            return err(INVALID_NAME, "a user name may hold letters, digits, dots, dashes and underscores");
        }
        let id = user_id(&local, &s.server_of(client));
        if s.users.contains_key(&id) {
            return err(USERNAME_TAKEN, format!("{local} is taken"));
        }
        s.users.insert(id.clone(), User::new(&id, Some(crate::security::hash_secret(&password)), &local));
        Ok(string_value(sign_in(s, client, &id, &device)?))
    })
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_logout() |s, c, me| {
    let client = s.clients.get_mut(&c).unwrap();
    let token = client.token.take();
    client.user = None;
    client.sync = 1;
    if let Some(token) = token {
        s.user_mut(&me)?.devices.retain(|d| d.token != token);
    }
    Ok(Value::Void)
});

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_export_session(ptr: u64, status: &mut RustCallStatus) -> RustBuffer {
    call(status, || with(|s| {
        let c = s.client(ptr)?;
        let client = &s.clients[&c];
        let session = match (&client.user, &client.token) {
            (Some(user), Some(token)) => Some(session_text(user, &client.device, &client.server, token)),
            _ => None,
        };
        Ok(encode(|w| w.opt_string(session.as_deref())))
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_user_id(ptr: u64, status: &mut RustCallStatus) -> RustBuffer {
    call(status, || with(|s| {
        let c = s.client(ptr)?;
        let user = s.clients[&c].user.clone();
        Ok(encode(|w| w.opt_string(user.as_deref())))
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_is_logged_in(ptr: u64, status: &mut RustCallStatus) -> i8 {
    call(status, || with(|s| {
        let c = s.client(ptr)?;
        Ok(s.clients[&c].user.is_some() as i8)
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_homeserver(ptr: u64, status: &mut RustCallStatus) -> RustBuffer {
    call(status, || with(|s| {
        let c = s.client(ptr)?;
        Ok(RustBuffer::from_vec(s.clients[&c].server.clone().into_bytes()))
    }))
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_display_name() |s, c, me| {
    Ok(string_value(s.user(&me)?.display_name.clone()))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_display_name(name: RustBuffer) |s, c, me| {
    let name = text(name).trim().to_string();
    if name.is_empty() {
        return err(INVALID_NAME, "the name is empty");
    }
    let old = s.user(&me)?.display_name.clone();
    s.user_mut(&me)?.display_name = name.clone();
    // Every joined room tells of the new name.
    let rooms: Vec<String> = s.rooms.iter().filter(|r| r.joined(&me)).map(|r| r.id.clone()).collect();
    for room in rooms {
        s.post(&room, &me, Content::DisplayName { user: me.clone(), old: Some(old.clone()), new: Some(name.clone()) }, None, Vec::new())?;
    }
    Ok(string_value(name))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_avatar_url() |s, c, me| {
    let avatar = s.user(&me)?.avatar.clone();
    Ok(buf(|w| w.opt_string(avatar.as_deref())))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_avatar(data: RustBuffer) |s, c, me| {
    let server = s.server_of(c);
    let url = s.store_media(bytes(data), &server)?;
    s.user_mut(&me)?.avatar = Some(url.clone());
    Ok(string_value(url))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_remove_avatar() |s, c, me| {
    s.user_mut(&me)?.avatar = None;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_load_media(source: RustBuffer, _width: u32, _height: u32) |s, c, me| {
    let source = text(source);
    match s.media.get(&source) {
        Some(data) => { let data = data.clone(); Ok(buf(|w| w.bytes(&data))) }
        None => err(OTHER, format!("no media at {source}")),
    }
});

fn write_prefs(w: &mut Writer, p: &Prefs) {
    w.bool(p.onboarding_done);
    w.i32(p.chat_look);
    w.i32(p.notification);
    w.i32(p.location);
    w.bool(p.presence);
    w.bool(p.typing);
    w.bool(p.receipts);
    w.bool(p.screenshots);
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_preferences() |s, c, me| {
    let prefs = s.user(&me)?.prefs.clone();
    Ok(buf(|w| write_prefs(w, &prefs)))
});

fn read_prefs(r: &mut Reader) -> Prefs {
    Prefs {
        onboarding_done: r.bool(), chat_look: r.i32(), notification: r.i32(), location: r.i32(),
        presence: r.bool(), typing: r.bool(), receipts: r.bool(), screenshots: r.bool(),
    }
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_save_preferences(preferences: RustBuffer) |s, c, me| {
    let prefs = read_prefs(&mut reader(preferences));
    s.user_mut(&me)?.prefs = prefs;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_max_upload_size() |s, c, me| {
    Ok(Value::U64(MAX_UPLOAD))
});

// -- sync and the room list ---------------------------------------------------------------------------

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_start_sync() |s, c, me| {
    s.clients.get_mut(&c).unwrap().sync = 2;
    s.user_mut(&me)?.last_active = now_ms();
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_stop_sync() |s, c, me| {
    s.clients.get_mut(&c).unwrap().sync = 5;
    Ok(Value::Void)
});

async_export!(uniffi_zenlerio_ffi_fn_method_pockyclient_observe_sync_status(ptr: u64, listener: u64) {
    with(|s| {
        let client = s.client(ptr)?;
        Ok(Value::U64(s.add_task(Listener { iface: Iface::SyncStatus, handle: listener }, Watch::Sync { client })))
    })
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_observe_rooms(listener: u64) |s, c, me| {
    Ok(Value::U64(s.add_task(Listener { iface: Iface::RoomList, handle: listener }, Watch::Rooms { client: c })))
});

pub fn observe_sync(ptr: u64, listener: u64, iface: Iface, watch: impl FnOnce(u64) -> Watch, status: &mut RustCallStatus) -> u64 {
    call(status, || with(|s| {
        let client = s.client(ptr)?;
        s.me(client)?;
        Ok(s.add_task(Listener { iface, handle: listener }, watch(client)))
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_typing(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    observe_sync(ptr, listener, Iface::Typing, |client| Watch::Typing { client }, status)
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_own_status(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    observe_sync(ptr, listener, Iface::OwnStatus, |client| Watch::OwnStatus { client }, status)
}

// -- rooms ---------------------------------------------------------------------------------------------

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_open_direct_chat(user: RustBuffer) |s, c, me| {
    let other = user_id(&text(user), &s.server_of(c));
    s.user(&other)?;
    if other == me {
        return err(OTHER, "a direct chat needs another person");
    }
    if let Some(room) = s.rooms.iter().find(|r| r.direct && r.member(&me).is_some() && r.member(&other).is_some()) {
        return Ok(string_value(room.id.clone()));
    }
    Ok(string_value(s.new_room(&me, "", true, &[other])?))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_create_group(name: RustBuffer, members: RustBuffer) |s, c, me| {
    let name = text(name).trim().to_string();
    if name.is_empty() {
        return err(INVALID_NAME, "a group needs a name");
    }
    let server = s.server_of(c);
    let members: Vec<String> = strings(members).iter().map(|m| user_id(m, &server)).collect();
    Ok(string_value(s.new_room(&me, &name, false, &members)?))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_invite_info(room: RustBuffer) |s, c, me| {
    let room = s.room(&text(room))?;
    let Some(member) = room.member(&me).filter(|m| m.membership == Membership::Invited) else {
        return err(OTHER, "there is no invitation to this room");
    };
    let inviter = member.inviter.clone().unwrap_or_default();
    let id = room.id.clone();
    let (name, avatar) = (s.name_of(&inviter), s.users.get(&inviter).and_then(|u| u.avatar.clone()));
    Ok(buf(|w| { w.string(&id); w.string(&inviter); w.opt_string(name.as_deref()); w.opt_string(avatar.as_deref()); }))
});

fn change_membership(s: &mut State, room: &str, user: &str, actor: &str, change: i32) -> Res<()> {
    let name = s.name_of(user);
    s.post(room, actor, Content::Membership { user: user.to_string(), name, change }, None, Vec::new())?;
    Ok(())
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_accept_invite(room: RustBuffer) |s, c, me| {
    let room = text(room);
    let r = s.room_mut(&room)?;
    match r.members.iter_mut().find(|m| m.user == me && m.membership == Membership::Invited) {
        Some(member) => member.membership = Membership::Joined,
        None => return err(OTHER, "there is no invitation to this room"),
    }
    change_membership(s, &room, &me, &me, 4)?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_decline_invite(room: RustBuffer) |s, c, me| {
    let room = text(room);
    let r = s.room_mut(&room)?;
    if !r.members.iter().any(|m| m.user == me && m.membership == Membership::Invited) {
        return err(OTHER, "there is no invitation to this room");
    }
    r.members.retain(|m| m.user != me);
    change_membership(s, &room, &me, &me, 5)?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_invite_people(room: RustBuffer, users: RustBuffer) |s, c, me| {
    let room = text(room);
    let server = s.server_of(c);
    let users: Vec<String> = strings(users).iter().map(|u| user_id(u, &server)).collect();
    for user in &users {
        s.user(user)?;
    }
    s.joined_room(&me, &room)?;
    for user in users {
        let r = s.room_mut(&room)?;
        if r.member(&user).is_some() {
            continue;
        }
        r.members.push(Member { user: user.clone(), membership: Membership::Invited, role: 3, inviter: Some(me.clone()) });
        change_membership(s, &room, &user, &me, 3)?;
    }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_leave_room(room: RustBuffer) |s, c, me| {
    let room = text(room);
    s.joined_room(&me, &room)?;
    change_membership(s, &room, &me, &me, 2)?;
    let r = s.room_mut(&room)?;
    r.members.retain(|m| m.user != me);
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_remove_member(room: RustBuffer, user: RustBuffer) |s, c, me| {
    let (room, user) = (text(room), text(user));
    let r = s.joined_room(&me, &room)?;
    if r.role(&me) > 2 || r.role(&user) < r.role(&me) || r.member(&user).is_none() {
        return err(OTHER, "you cannot remove this member");
    }
    change_membership(s, &room, &user, &me, 7)?;
    s.room_mut(&room)?.members.retain(|m| m.user != user);
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_room_info(room: RustBuffer) |s, c, me| {
    let room = text(room);
    let r = s.room(&room)?;
    let role = r.role(&me);
    let other = if r.direct { r.other(&me) } else { None };
    let name = match &other {
        Some(user) if r.name.is_empty() => s.name_of(user).unwrap_or(user.clone()),
        _ => r.name.clone(),
    };
    Ok(buf(|w| {
        w.string(&r.id);
        w.string(&name);
        w.opt_string(r.topic.as_deref());
        w.opt_string(r.avatar.as_deref());
        w.bool(r.direct);
        w.bool(false);
        w.opt_string(other.as_deref());
        w.seq(r.members.iter(), |w, m| {
            w.string(&m.user);
            w.opt_string(s.name_of(&m.user).as_deref());
            w.opt_string(s.users.get(&m.user).and_then(|u| u.avatar.as_deref()));
            w.i32(m.role);
            w.bool(m.membership == Membership::Invited);
            w.bool(m.user == me);
            w.bool(m.user != me && role <= 2 && m.role >= role);
        });
        w.bool(role <= 2);
        w.bool(role <= 2);
        w.bool(role <= 2);
        w.bool(role <= 3 && !r.direct);
    }))
});

fn need_role(s: &mut State, me: &str, room: &str, role: i32) -> Res<()> {
    if s.joined_room(me, room)?.role(me) > role {
        return err(OTHER, "your role in this room does not allow this");
    }
    Ok(())
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_name(room: RustBuffer, name: RustBuffer) |s, c, me| {
    let (room, name) = (text(room), text(name).trim().to_string());
    need_role(s, &me, &room, 2)?;
    if name.is_empty() {
        return err(INVALID_NAME, "the name is empty");
    }
    s.room_mut(&room)?.name = name.clone();
    s.post(&room, &me, Content::RoomName(Some(name)), None, Vec::new())?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_topic(room: RustBuffer, topic: RustBuffer) |s, c, me| {
    let (room, topic) = (text(room), text(topic).trim().to_string());
    need_role(s, &me, &room, 2)?;
    let topic = (!topic.is_empty()).then_some(topic);
    s.room_mut(&room)?.topic = topic.clone();
    s.post(&room, &me, Content::RoomTopic(topic), None, Vec::new())?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_avatar(room: RustBuffer, data: RustBuffer) |s, c, me| {
    let room = text(room);
    need_role(s, &me, &room, 2)?;
    let server = s.server_of(c);
    let url = s.store_media(bytes(data), &server)?;
    s.room_mut(&room)?.avatar = Some(url);
    s.post(&room, &me, Content::RoomAvatar, None, Vec::new())?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_muted(room: RustBuffer, muted: i8) |s, c, me| {
    let r = s.joined_room(&me, &text(room))?;
    if muted != 0 { r.muted.insert(me.clone()); } else { r.muted.remove(&me); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_favourite(room: RustBuffer, favourite: i8) |s, c, me| {
    let r = s.joined_room(&me, &text(room))?;
    if favourite != 0 { r.favourite.insert(me.clone()); } else { r.favourite.remove(&me); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_message_lifetime(room: RustBuffer) |s, c, me| {
    let lifetime = s.joined_room(&me, &text(room))?.lifetime;
    Ok(buf(|w| w.opt_u64(lifetime)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_message_lifetime(room: RustBuffer, seconds: RustBuffer) |s, c, me| {
    let room = text(room);
    let seconds = reader(seconds).opt(|r| r.u64());
    need_role(s, &me, &room, 1)?;
    s.room_mut(&room)?.lifetime = seconds;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_can_set_message_lifetime(room: RustBuffer) |s, c, me| {
    Ok(Value::bool(s.joined_room(&me, &text(room))?.role(&me) <= 1))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_can_pin_messages(room: RustBuffer) |s, c, me| {
    Ok(Value::bool(s.joined_room(&me, &text(room))?.role(&me) <= 2))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_can_moderate_messages(room: RustBuffer) |s, c, me| {
    Ok(Value::bool(s.joined_room(&me, &text(room))?.role(&me) <= 2))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_mark_room_read(room: RustBuffer) |s, c, me| {
    let room = text(room);
    s.joined_room(&me, &room)?;
    s.mark_read(&room, &me)?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_block_user(user: RustBuffer) |s, c, me| {
    let user = text(user);
    let blocked = &mut s.user_mut(&me)?.blocked;
    if !blocked.contains(&user) { blocked.push(user); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_unblock_user(user: RustBuffer) |s, c, me| {
    let user = text(user);
    s.user_mut(&me)?.blocked.retain(|u| *u != user);
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_blocked_users() |s, c, me| {
    let blocked = s.user(&me)?.blocked.clone();
    Ok(buf(|w| w.strings(&blocked)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_user_display_name(user: RustBuffer) |s, c, me| {
    let name = s.name_of(&text(user));
    Ok(buf(|w| w.opt_string(name.as_deref())))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_search_people(term: RustBuffer) |s, c, me| {
    let term = text(term).trim().to_lowercase();
    let mut found: Vec<&User> = if term.is_empty() { Vec::new() } else {
        s.users.values().filter(|u| u.id != me
            && (u.id.contains(&term) || u.display_name.to_lowercase().contains(&term))).collect()
    };
    found.sort_by(|a, b| a.id.cmp(&b.id));
    Ok(buf(|w| w.seq(found.into_iter(), |w, u| {
        w.string(&u.id);
        w.opt_string(Some(&u.display_name));
        w.opt_string(u.avatar.as_deref());
    })))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_send_typing(room: RustBuffer, typing: i8) |s, c, me| {
    let r = s.joined_room(&me, &text(room))?;
    r.typing.retain(|u| *u != me);
    if typing != 0 { r.typing.push(me.clone()); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_send_text_to_room(room: RustBuffer, body: RustBuffer) |s, c, me| {
    let room = text(room);
    s.joined_room(&me, &room)?;
    s.post(&room, &me, Content::Text { body: text(body) }, None, Vec::new())?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_forward_message(from: RustBuffer, event: RustBuffer, to: RustBuffer) |s, c, me| {
    let (from, event, to) = (text(from), text(event), text(to));
    let content = match s.joined_room(&me, &from)?.event(&event) {
        Some(e) if !e.content.is_state() && !matches!(e.content, Content::Redacted) => e.content.clone(),
        _ => return err(OTHER, "this message cannot be forwarded"),
    };
    s.joined_room(&me, &to)?;
    s.post(&to, &me, content, None, Vec::new())?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_pin_message(room: RustBuffer, event: RustBuffer) |s, c, me| {
    let (room, event) = (text(room), text(event));
    need_role(s, &me, &room, 2)?;
    let r = s.room_mut(&room)?;
    if r.event(&event).is_none() { return err(OTHER, "no such message"); }
    if !r.pinned.contains(&event) { r.pinned.push(event); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_unpin_message(room: RustBuffer, event: RustBuffer) |s, c, me| {
    let (room, event) = (text(room), text(event));
    need_role(s, &me, &room, 2)?;
    s.room_mut(&room)?.pinned.retain(|p| *p != event);
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_pinned_messages(room: RustBuffer) |s, c, me| {
    let r = s.joined_room(&me, &text(room))?;
    let pins: Vec<Event> = r.pinned.iter().filter_map(|id| r.event(id).cloned()).collect();
    Ok(buf(|w| w.seq(pins.iter(), |w, e| {
        w.string(&e.id);
        w.string(&e.sender);
        w.opt_string(s.name_of(&e.sender).as_deref());
        w.u64(e.ts);
        write_message_content(w, &e.content);
    })))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_report_message(room: RustBuffer, event: RustBuffer, reason: RustBuffer) |s, c, me| {
    let (room, event, reason) = (text(room), text(event), reader(reason).opt_string());
    let r = s.joined_room(&me, &room)?;
    if r.event(&event).is_none() { return err(OTHER, "no such message"); }
    r.reports.push((me.clone(), event, reason));
    Ok(Value::Void)
});

// -- timelines -------------------------------------------------------------------------------------------

pub fn open_timeline(s: &mut State, client: u64, me: &str, room: &str, view: View) -> Res<Value> {
    s.joined_room(me, room)?;
    let times = s.shown(s.room(room)?, &view, me).iter().map(|e| e.ts).collect();
    let id = next_id();
    s.timelines.insert(id, Timeline { client, room: room.to_string(), view, since: page_back(times, u64::MAX).0 });
    Ok(Value::U64(s.handle(Obj::Timeline(id))))
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_timeline(room: RustBuffer) |s, c, me| {
    open_timeline(s, c, &me, &text(room), View::Room)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_room_media(room: RustBuffer) |s, c, me| {
    open_timeline(s, c, &me, &text(room), View::Media)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_room_history(room: RustBuffer) |s, c, me| {
    open_timeline(s, c, &me, &text(room), View::Room)
});

/// The timeline behind a handle, with its room and the signed-in account.
fn timeline(s: &mut State, ptr: u64) -> Res<(u64, String, String)> {
    let Obj::Timeline(id) = s.take(ptr)? else { return err(OTHER, "not a timeline") };
    let t = &s.timelines[&id];
    let (client, room) = (t.client, t.room.clone());
    let me = s.me(client)?;
    s.joined_room(&me, &room)?;
    Ok((id, room, me))
}

macro_rules! timeline_method {
    ($name:ident ( $($arg:ident : $ty:ty),* ) |$s:ident, $t:ident, $room:ident, $me:ident| $body:block) => {
        async_export!($name(ptr: u64 $(, $arg: $ty)*) {
            with(|$s| {
                #[allow(unused_variables)]
                let ($t, $room, $me) = timeline($s, ptr)?;
                $body
            })
        });
    };
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_roomtimeline_observe(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    call(status, || with(|s| {
        let (id, _, _) = timeline(s, ptr)?;
        Ok(s.add_task(Listener { iface: Iface::Timeline, handle: listener }, Watch::Timeline { timeline: id, sent: None }))
    }))
}

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_paginate_backwards() |s, t, room, me| {
    let (view, since) = (s.timelines[&t].view.clone(), s.timelines[&t].since);
    let times = s.shown(s.room(&room)?, &view, &me).iter().map(|e| e.ts).collect();
    let (since, start) = page_back(times, since);
    s.timelines.get_mut(&t).unwrap().since = since;
    Ok(Value::bool(start))
});

/// Who a text mentions: "@name" of a member, by id or display name.
fn mentions(s: &State, room: &str, body: &str) -> Vec<String> {
    let Ok(r) = s.room(room) else { return Vec::new() };
    r.members.iter().filter(|m| {
        let name = s.name_of(&m.user).unwrap_or_default();
        body.contains(&m.user) || (!name.is_empty() && body.contains(&format!("@{name}")))
    }).map(|m| m.user.clone()).collect()
}

/// Text sent into a post's comments answers the post.
fn thread(s: &State, t: u64) -> Option<String> {
    match &s.timelines[&t].view {
        View::Comments(post) => Some(post.clone()),
        _ => None,
    }
}

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text(body: RustBuffer) |s, t, room, me| {
    let body = text(body);
    let mentioned = mentions(s, &room, &body);
    s.post(&room, &me, Content::Text { body }, thread(s, t), mentioned)?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text_mentioning(body: RustBuffer, user: RustBuffer) |s, t, room, me| {
    let (body, user) = (text(body), text(user));
    if s.room(&room)?.member(&user).is_none() {
        return err(OTHER, "only members of the room can be mentioned");
    }
    let mut mentioned = mentions(s, &room, &body);
    if !mentioned.contains(&user) { mentioned.push(user); }
    s.post(&room, &me, Content::Text { body }, thread(s, t), mentioned)?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_reply(body: RustBuffer, reply_to: RustBuffer) |s, t, room, me| {
    let (body, reply_to) = (text(body), text(reply_to));
    if s.room(&room)?.event(&reply_to).is_none() {
        return err(OTHER, "the message being answered is not in this room");
    }
    let mentioned = mentions(s, &room, &body);
    s.post(&room, &me, Content::Text { body }, Some(reply_to), mentioned)?;
    Ok(Value::Void)
});

/// An event the account sent and can still change.
fn own_event<'a>(s: &'a mut State, room: &str, me: &str, key: &str) -> Res<&'a mut Event> {
    let r = s.room_mut(room)?;
    let moderator = r.role(me) <= 2;
    match r.events.iter_mut().find(|e| e.id == key) {
        Some(e) if e.content.is_state() || matches!(e.content, Content::Redacted) => err(OTHER, "this message cannot be changed"),
        Some(e) if e.sender == me || moderator => Ok(e),
        Some(_) => err(OTHER, "only the sender can change this message"),
        None => err(OTHER, "no such message"),
    }
}

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_edit(key: RustBuffer, body: RustBuffer) |s, t, room, me| {
    let (key, body) = (text(key), text(body));
    let e = own_event(s, &room, &me, &key)?;
    if e.sender != me || !matches!(e.content, Content::Text { .. }) {
        return err(OTHER, "only your own text messages can be edited");
    }
    e.content = Content::Text { body };
    e.edited = true;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_redact(key: RustBuffer) |s, t, room, me| {
    let key = text(key);
    let e = own_event(s, &room, &me, &key)?;
    e.content = Content::Redacted;
    e.reactions.clear();
    e.edited = false;
    s.room_mut(&room)?.pinned.retain(|p| *p != key);
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_toggle_reaction(key: RustBuffer, reaction: RustBuffer) |s, t, room, me| {
    let (key, reaction) = (text(key), text(reaction));
    let r = s.room_mut(&room)?;
    let Some(e) = r.events.iter_mut().find(|e| e.id == key && !e.content.is_state() && !matches!(e.content, Content::Redacted)) else {
        return err(OTHER, "no such message");
    };
    Ok(Value::bool(e.toggle_reaction(reaction, &me)))
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_mark_as_read() |s, t, room, me| {
    s.mark_read(&room, &me)?;
    Ok(Value::Void)
});

// Sending never fails here, so there is no failed message to retry or cancel.
timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_retry_send(key: RustBuffer) |s, t, room, me| {
    err(OTHER, format!("{} is not waiting to be sent", text(key)))
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_cancel_send(key: RustBuffer) |s, t, room, me| {
    err(OTHER, format!("{} is not waiting to be sent", text(key)))
});

fn server_of_timeline(s: &State, t: u64) -> String {
    s.server_of(s.timelines[&t].client)
}

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_image(data: RustBuffer, caption: RustBuffer, _full: i8) |s, t, room, me| {
    let (data, caption) = (bytes(data), reader(caption).opt_string());
    let (size, name) = (data.len() as u64, image_name(&data));
    let source = s.store_media(data, &server_of_timeline(s, t))?;
    s.post(&room, &me, Content::Image { caption, source, name, size }, None, Vec::new())?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_file(data: RustBuffer, name: RustBuffer, mime: RustBuffer) |s, t, room, me| {
    let (data, name, mime) = (bytes(data), text(name), text(mime));
    let size = data.len() as u64;
    let source = s.store_media(data, &server_of_timeline(s, t))?;
    s.post(&room, &me, Content::File { source, name, size, mime }, None, Vec::new())?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_video(clip: RustBuffer, caption: RustBuffer) |s, t, room, me| {
    let mut r: Reader = reader(clip);
    let (data, mime, width, height, duration) = (r.bytes(), r.string(), r.u32(), r.u32(), r.u64());
    let thumbnail = r.opt(|r| r.bytes());
    let caption = reader(caption).opt_string();
    let server = server_of_timeline(s, t);
    let size = data.len() as u64;
    let source = s.store_media(data, &server)?;
    let thumbnail = match thumbnail { Some(b) => Some(s.store_media(b, &server)?), None => None };
    s.post(&room, &me, Content::Video { caption, source, thumbnail, width, height, duration, size, mime }, None, Vec::new())?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_voice(data: RustBuffer, mime: RustBuffer, duration: u64, levels: RustBuffer) |s, t, room, me| {
    let (data, _mime) = (bytes(data), text(mime));
    // The waveform keeps the recorded levels, scaled to 0..1024 as the wire carries them.
    let waveform: Vec<u16> = reader(levels).seq(|r| r.f32()).iter().map(|l| (l.clamp(0.0, 1.0) * 1024.0) as u16).collect();
    let source = s.store_media(data, &server_of_timeline(s, t))?;
    s.post(&room, &me, Content::Audio { source, caption: "voice.m4a".into(), duration, waveform, voice: true }, None, Vec::new())?;
    Ok(Value::Void)
});

timeline_method!(uniffi_zenlerio_ffi_fn_method_roomtimeline_send_location(location: RustBuffer, area: RustBuffer) |s, t, room, me| {
    let mut r = reader(location);
    let (lat, lon) = (r.f64(), r.f64());
    let accuracy = r.opt(|r| r.f64());
    let area = reader(area).i32();
    let (lat, lon) = crate::funcs::blur(lat, lon, area);
    let geo_uri = crate::funcs::geo_uri(lat, lon, crate::funcs::area_radius(area).or(accuracy));
    s.post(&room, &me, Content::Location { geo_uri, description: None }, None, Vec::new())?;
    Ok(Value::Void)
});
