//! The app lock, presence and status, encryption and devices, verification, and live location.

use crate::api::{buf, observe_sync, string_value};
use crate::core::*;
use crate::ffi::*;
use crate::funcs;
use crate::wire::{encode_vec, Writer};

// -- secrets ---------------------------------------------------------------------------------------

/// A password or PIN as it is kept: a fresh salt and the SHA-256 of the salt and the secret.
pub fn hash_secret(secret: &str) -> String {
    let salt = format!("{:016x}", now_ms().rotate_left(20) ^ next_id().wrapping_mul(0x9E3779B97F4A7C15));
    salted(&salt, secret)
}

fn salted(salt: &str, secret: &str) -> String {
    let digest: String = crate::news::sha256_of(format!("{salt}{secret}").as_bytes()).iter().map(|b| format!("{b:02x}")).collect();
    format!("{salt}${digest}")
}

pub fn secret_matches(kept: &str, secret: &str) -> bool {
    kept.split_once('$').map_or(false, |(salt, _)| salted(salt, secret) == kept)
}

// -- app lock ------------------------------------------------------------------------------------

/// Wrong PINs in a row before unlocking is blocked for a while.
const TRIES_BEFORE_BLOCK: u32 = 5;
const BLOCK_MS: u64 = 30_000;

pub fn write_lock(w: &mut Writer, lock: &AppLock) {
    w.bool(lock.pin.is_some());
    w.bool(lock.biometrics);
    w.u32(lock.timeout);
    w.u64(lock.blocked_until);
    w.bool(lock.wipe);
    w.u32(lock.failed);
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_app_lock() |s, c, me| {
    let lock = s.user(&me)?.lock.clone();
    Ok(buf(|w| write_lock(w, &lock)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_enable_app_lock(pin: RustBuffer, biometrics: i8, timeout: u32) |s, c, me| {
    let pin = text(pin);
    if !funcs::pin_allowed(&pin) {
        return err(INVALID_PIN, "this PIN is too easy to guess");
    }
    s.user_mut(&me)?.lock = AppLock { pin: Some(hash_secret(&pin)), biometrics: biometrics != 0, timeout, ..AppLock::default() };
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_update_app_lock(biometrics: i8, timeout: u32) |s, c, me| {
    let lock = &mut s.user_mut(&me)?.lock;
    if lock.pin.is_none() {
        return err(OTHER, "the app lock is off");
    }
    lock.biometrics = biometrics != 0;
    lock.timeout = timeout;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_app_lock_wipe(wipe: i8) |s, c, me| {
    let lock = &mut s.user_mut(&me)?.lock;
    if lock.pin.is_none() {
        return err(OTHER, "the app lock is off");
    }
    lock.wipe = wipe != 0;
    Ok(Value::Void)
});

/// Checks a PIN: a wrong one counts; with wipe on the last allowed failure asks for a wipe, and
/// without it every fifth in a row blocks for a while (UnlockOutcome tags).
fn check_pin(lock: &mut AppLock, pin: &str) -> Vec<u8> {
    let now = now_ms();
    if lock.blocked_until > now {
        let until = lock.blocked_until;
        return encode_vec(|w| { w.i32(3); w.u64(until); });
    }
    if lock.pin.as_deref().map_or(false, |kept| secret_matches(kept, pin)) {
        lock.failed = 0;
        lock.blocked_until = 0;
        return encode_vec(|w| w.i32(1));
    }
    lock.failed += 1;
    if lock.wipe && lock.failed >= funcs::WIPE_ATTEMPTS {
        *lock = AppLock::default();
        return encode_vec(|w| w.i32(4));
    }
    if lock.wipe {
        let left = funcs::WIPE_ATTEMPTS - lock.failed;
        return encode_vec(|w| { w.i32(2); w.u32(left); });
    }
    if lock.failed % TRIES_BEFORE_BLOCK == 0 {
        lock.blocked_until = now + BLOCK_MS * (lock.failed / TRIES_BEFORE_BLOCK) as u64;
        let until = lock.blocked_until;
        return encode_vec(|w| { w.i32(3); w.u64(until); });
    }
    let left = TRIES_BEFORE_BLOCK - lock.failed % TRIES_BEFORE_BLOCK;
    encode_vec(|w| { w.i32(2); w.u32(left); })
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app(pin: RustBuffer) |s, c, me| {
    let pin = text(pin);
    let lock = &mut s.user_mut(&me)?.lock;
    if lock.pin.is_none() {
        return Ok(buf(|w| w.i32(1)));
    }
    let outcome = check_pin(lock, &pin);
    Ok(Value::Buf(RustBuffer::from_vec(outcome)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_disable_app_lock(pin: RustBuffer) |s, c, me| {
    let pin = text(pin);
    let lock = &mut s.user_mut(&me)?.lock;
    if lock.pin.is_none() {
        return Ok(buf(|w| w.i32(1)));
    }
    let outcome = check_pin(lock, &pin);
    if outcome == encode_vec(|w| w.i32(1)) {
        *lock = AppLock::default();
    }
    Ok(Value::Buf(RustBuffer::from_vec(outcome)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app_with_biometrics() |s, c, me| {
    let lock = &mut s.user_mut(&me)?.lock;
    if lock.pin.is_none() || !lock.biometrics {
        return err(OTHER, "unlocking with biometrics is off");
    }
    lock.failed = 0;
    Ok(Value::Void)
});

// -- presence and status ---------------------------------------------------------------------------

fn write_status(w: &mut Writer, status: &(String, Option<u64>)) {
    w.string(&status.0);
    w.opt_u64(status.1);
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_status(body: RustBuffer, until: RustBuffer) |s, c, me| {
    let body = text(body).trim().to_string();
    let until = crate::ffi::reader(until).opt(|r| r.u64());
    if body.is_empty() {
        return err(OTHER, "a status needs some text");
    }
    let status = (body, until);
    s.user_mut(&me)?.status = Some(status.clone());
    Ok(buf(|w| write_status(w, &status)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_clear_status() |s, c, me| {
    s.user_mut(&me)?.status = None;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_own_status() |s, c, me| {
    let status = s.user(&me)?.current_status();
    Ok(buf(|w| w.opt(status, |w, st| write_status(w, &st))))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_expire_status(now: u64) |s, c, me| {
    let user = s.user_mut(&me)?;
    let expired = matches!(user.status, Some((_, Some(until))) if until <= now);
    if expired { user.status = None; }
    Ok(Value::bool(expired))
});

// Online while one of the person's clients syncs; someone who does not share presence is unknown.
client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_presence(user: RustBuffer) |s, c, me| {
    let user = text(user);
    let person = s.user(&user)?;
    let online = s.clients.values().any(|c| c.user.as_deref() == Some(user.as_str()) && c.sync == 2);
    let shares = person.prefs.presence;
    let status = if !shares { 4 } else if online { 1 } else { 3 };
    let (last, note) = (shares.then_some(person.last_active), person.current_status().map(|s| s.0));
    Ok(buf(|w| { w.string(&user); w.i32(status); w.opt_u64(last); w.opt_string(note.as_deref()); }))
});

// -- encryption, recovery and devices ----------------------------------------------------------------

/// The recovery key for a new identity: groups of four characters taken from the account and the
/// moment it is made.
fn new_key(user: &str) -> String {
    const ALPHABET: &[u8] = b"ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
    let mut seed = now_ms() ^ next_id().rotate_left(32);
    for b in user.bytes() {
        seed = seed.wrapping_mul(6364136223846793005).wrapping_add(b as u64);
    }
    let mut key = String::new();
    for i in 0..48 {
        seed = seed.wrapping_mul(6364136223846793005).wrapping_add(1442695040888963407);
        if i > 0 && i % 4 == 0 { key.push(' '); }
        key.push(ALPHABET[(seed >> 33) as usize % ALPHABET.len()] as char);
    }
    key
}

fn device_of(s: &State, client: u64) -> Res<(String, String)> {
    let c = &s.clients[&client];
    Ok((c.user.clone().ok_or(Error { tag: NOT_LOGGED_IN, message: "not signed in".into() })?, c.device.clone()))
}

pub fn encryption_info(s: &State, client: u64) -> Res<Vec<u8>> {
    let (me, device) = device_of(s, client)?;
    let user = s.user(&me)?;
    let verified = user.device(&device).map(|d| d.verified).unwrap_or(false);
    let others: Vec<&Device> = user.devices.iter().filter(|d| d.id != device).collect();
    let verified_others = others.iter().filter(|d| d.verified).count() as u32;
    let recovery = user.recovery_key.is_some();
    Ok(encode_vec(|w| {
        w.i32(if recovery { 2 } else { 3 });
        w.bool(recovery);
        w.bool(recovery);
        w.bool(recovery);
        w.bool(user.has_identity);
        w.bool(verified);
        w.u32(others.len() as u32);
        w.u32(verified_others);
        w.bool(recovery && !verified);
        w.bool(verified_others > 0 && !verified);
        w.bool(!recovery);
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_encryption(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    observe_sync(ptr, listener, Iface::Encryption, |client| Watch::Encryption { client }, status)
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_encryption_status() |s, c, me| {
    Ok(Value::Buf(RustBuffer::from_vec(encryption_info(s, c)?)))
});

fn set_verified(s: &mut State, user: &str, device: &str) -> Res<()> {
    if let Some(d) = s.user_mut(user)?.devices.iter_mut().find(|d| d.id == device) {
        d.verified = true;
    }
    Ok(())
}

fn check_password(s: &State, me: &str, password: &str) -> Res<()> {
    match &s.user(me)?.password {
        Some(kept) if secret_matches(kept, password) => Ok(()),
        _ => err(INVALID_CREDENTIALS, "the password is wrong"),
    }
}

/// A security phrase must be strong enough and not the account's password.
fn check_passphrase(s: &State, me: &str, passphrase: &str) -> Res<()> {
    if funcs::passphrase_strength(passphrase) <= 2 || check_password(s, me, passphrase).is_ok() {
        return err(WEAK_PASSPHRASE, "the security phrase is too weak");
    }
    Ok(())
}

// The key itself, or the security phrase set with it, unlocks the history on this device.
client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_recover(key: RustBuffer) |s, c, me| {
    let key = text(key);
    let user = s.user(&me)?;
    let matches = user.recovery_key.as_deref().map(|k| k.replace(' ', "") == key.replace(' ', "")).unwrap_or(false)
        || user.password.is_some() && s.recovery_phrases.get(&me).map(|p| *p == key).unwrap_or(false);
    if !matches {
        return err(INVALID_RECOVERY_KEY, "the key or phrase does not match");
    }
    let device = s.clients[&c].device.clone();
    set_verified(s, &me, &device)?;
    Ok(Value::Buf(RustBuffer::from_vec(encryption_info(s, c)?)))
});

/// Sets up recovery (a new identity) and returns its key; this device becomes verified.
fn new_identity(s: &mut State, c: u64, me: &str, passphrase: &str, reset: bool) -> Res<Value> {
    check_passphrase(s, me, passphrase)?;
    let key = new_key(me);
    let device = s.clients[&c].device.clone();
    let user = s.user_mut(me)?;
    if reset {
        user.identity_resets += 1;
        for d in user.devices.iter_mut() { d.verified = false; }
    }
    user.recovery_key = Some(key.clone());
    user.has_identity = true;
    s.recovery_phrases.insert(me.to_string(), passphrase.to_string());
    set_verified(s, me, &device)?;
    Ok(string_value(key))
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_enable_recovery(password: RustBuffer, passphrase: RustBuffer) |s, c, me| {
    let (password, passphrase) = (text(password), text(passphrase));
    check_password(s, &me, &password)?;
    if s.user(&me)?.recovery_key.is_some() {
        return err(OTHER, "recovery is already set up");
    }
    new_identity(s, c, &me, &passphrase, false)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_reset_identity(password: RustBuffer, passphrase: RustBuffer) |s, c, me| {
    let (password, passphrase) = (text(password), text(passphrase));
    check_password(s, &me, &password)?;
    new_identity(s, c, &me, &passphrase, true)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_change_recovery_passphrase(passphrase: RustBuffer) |s, c, me| {
    let passphrase = text(passphrase);
    if s.user(&me)?.recovery_key.is_none() {
        return err(OTHER, "recovery is not set up");
    }
    check_passphrase(s, &me, &passphrase)?;
    let key = new_key(&me);
    s.user_mut(&me)?.recovery_key = Some(key.clone());
    s.recovery_phrases.insert(me.clone(), passphrase);
    Ok(string_value(key))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_logout_warning() |s, c, me| {
    let user = s.user(&me)?;
    let last = user.devices.len() <= 1;
    let recovery = user.recovery_key.is_some();
    Ok(buf(|w| { w.bool(last); w.bool(recovery); w.bool(last && !recovery); }))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_devices() |s, c, me| {
    let device = s.clients[&c].device.clone();
    let user = s.user(&me)?;
    Ok(buf(|w| w.seq(user.devices.iter(), |w, d| {
        w.string(&d.id);
        w.opt_string(d.name.as_deref());
        w.opt_u64(Some(d.last_seen));
        w.bool(d.id == device);
        w.bool(d.verified);
    })))
});

/// Ends a device's session; any client still using it is signed out.
fn end_sessions(s: &mut State, me: &str, keep: impl Fn(&Device) -> bool) -> Res<()> {
    let tokens: Vec<String> = s.user(me)?.devices.iter().filter(|d| !keep(d)).map(|d| d.token.clone()).collect();
    s.user_mut(me)?.devices.retain(|d| keep(d));
    for client in s.clients.values_mut() {
        if client.token.as_ref().map(|t| tokens.contains(t)).unwrap_or(false) {
            client.user = None;
            client.token = None;
            client.sync = 5;
        }
    }
    Ok(())
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_sign_out_device(device: RustBuffer, password: RustBuffer) |s, c, me| {
    let (device, password) = (text(device), text(password));
    check_password(s, &me, &password)?;
    if s.user(&me)?.device(&device).is_none() {
        return err(OTHER, "no such device");
    }
    end_sessions(s, &me, |d| d.id != device)?;
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_change_password(current: RustBuffer, new: RustBuffer, others: i8) |s, c, me| {
    let (current, new) = (text(current), text(new));
    check_password(s, &me, &current)?;
    if new.chars().count() < 8 || new == current {
        return err(WEAK_PASSWORD, "the new password is too weak");
    }
    s.user_mut(&me)?.password = Some(hash_secret(&new));
    if others != 0 {
        let device = s.clients[&c].device.clone();
        end_sessions(s, &me, |d| d.id == device)?;
    }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_delete_account(password: RustBuffer) |s, c, me| {
    check_password(s, &me, &text(password))?;
    end_sessions(s, &me, |_| false)?;
    for room in s.rooms.iter_mut() {
        room.members.retain(|m| m.user != me);
    }
    // A deactivated account keeps its id, but nobody can sign in to it again.
    s.user_mut(&me)?.password = None;
    Ok(Value::Void)
});

// -- verification ------------------------------------------------------------------------------------

/// The emoji both sides compare, picked from the flow's identity so both see the same seven.
const EMOJI: [(&str, &str); 16] = [
    ("🐶", "Dog"), ("🐱", "Cat"), ("🦁", "Lion"), ("🐎", "Horse"), ("🦄", "Unicorn"), ("🐷", "Pig"),
    ("🐘", "Elephant"), ("🐰", "Rabbit"), ("🐼", "Panda"), ("🐓", "Rooster"), ("🐧", "Penguin"),
    ("🐢", "Turtle"), ("🐟", "Fish"), ("🐙", "Octopus"), ("🦋", "Butterfly"), ("🌷", "Flower"),
];

pub fn step(s: &State, flow_id: u64, side: u64) -> Option<Vec<u8>> {
    let flow = s.flows.get(&flow_id)?;
    let step = flow.step(side);
    Some(encode_vec(|w| {
        w.i32(step);
        match step {
            5 => {
                let mut seed = flow_id.wrapping_mul(0x9E3779B97F4A7C15) ^ flow.from;
                w.seq(0..7usize, |w, _| {
                    seed = seed.wrapping_mul(6364136223846793005).wrapping_add(1442695040888963407);
                    let index = ((seed >> 33) % EMOJI.len() as u64) as u8;
                    w.u8(index);
                    w.string(EMOJI[index as usize].0);
                    w.string(EMOJI[index as usize].1);
                });
            }
            8 => {
                let (by, reason) = flow.cancelled.clone().unwrap();
                w.bool(by == side);
                w.string(&reason);
            }
            _ => {}
        }
    }))
}

fn start_flow(s: &mut State, c: u64, me: &str, to: &str) -> Res<Value> {
    let device = s.clients[&c].device.clone();
    let targets: Vec<u64> = s.clients.iter()
        .filter(|(_, x)| x.user.as_deref() == Some(to) && !(to == me && x.device == device))
        .map(|(id, _)| *id).collect();
    if targets.is_empty() {
        return err(OTHER, if to == me { "no other device of yours is signed in" } else { "this person has no device signed in" });
    }
    let id = next_id();
    s.flows.insert(id, Flow { from: c, from_user: me.to_string(), to_user: to.to_string(), targets, accepted_by: None, confirmed: Vec::new(), cancelled: None });
    Ok(Value::U64(s.handle(Obj::Verification(id, c))))
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_request_self_verification() |s, c, me| {
    start_flow(s, c, &me.clone(), &me)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_request_user_verification(user: RustBuffer) |s, c, me| {
    let user = text(user);
    s.user(&user)?;
    start_flow(s, c, &me, &user)
});

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_verification_requests(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    observe_sync(ptr, listener, Iface::VerificationRequest, |client| Watch::VerificationRequests { client, told: Default::default() }, status)
}

object_lifetime!(uniffi_zenlerio_ffi_fn_clone_verification, uniffi_zenlerio_ffi_fn_free_verification);

fn verification(s: &mut State, ptr: u64) -> Res<(u64, u64)> {
    match s.take(ptr)? {
        Obj::Verification(flow, side) if s.flows.contains_key(&flow) => Ok((flow, side)),
        _ => err(OTHER, "not a verification"),
    }
}

macro_rules! verification_method {
    ($name:ident |$s:ident, $flow:ident, $side:ident| $body:block) => {
        async_export!($name(ptr: u64) {
            with(|$s| {
                let ($flow, $side) = verification($s, ptr)?;
                $body
            })
        });
    };
}

fn live_flow(s: &mut State, id: u64) -> Res<&mut Flow> {
    let flow = s.flows.get_mut(&id).unwrap();
    if flow.cancelled.is_some() || flow.step(flow.from) == 7 {
        return err(OTHER, "the verification is over");
    }
    Ok(flow)
}

verification_method!(uniffi_zenlerio_ffi_fn_method_verification_accept |s, flow, side| {
    let f = live_flow(s, flow)?;
    if side == f.from || f.accepted_by.is_some() {
        return err(OTHER, "only the asked side can accept, once");
    }
    f.accepted_by = Some(side);
    f.targets.retain(|t| *t == side);
    Ok(Value::Void)
});

verification_method!(uniffi_zenlerio_ffi_fn_method_verification_confirm |s, flow, side| {
    let f = live_flow(s, flow)?;
    if f.accepted_by.is_none() {
        return err(OTHER, "the request was not accepted yet");
    }
    if !f.confirmed.contains(&side) { f.confirmed.push(side); }
    if f.step(side) == 7 {
        let (from, other) = (f.from, f.accepted_by.unwrap());
        let (from_user, to_user, is_self) = (f.from_user.clone(), f.to_user.clone(), f.is_self());
        if is_self {
            let (a, b) = (s.clients[&from].device.clone(), s.clients[&other].device.clone());
            set_verified(s, &from_user, &a)?;
            set_verified(s, &from_user, &b)?;
        } else {
            let (from_resets, to_resets) = (s.user(&from_user)?.identity_resets, s.user(&to_user)?.identity_resets);
            s.user_mut(&from_user)?.trusted.insert(to_user.clone(), to_resets);
            s.user_mut(&to_user)?.trusted.insert(from_user.clone(), from_resets);
        }
    }
    Ok(Value::Void)
});

verification_method!(uniffi_zenlerio_ffi_fn_method_verification_mismatch |s, flow, side| {
    live_flow(s, flow)?.cancelled = Some((side, "The emoji did not match".into()));
    Ok(Value::Void)
});

verification_method!(uniffi_zenlerio_ffi_fn_method_verification_cancel |s, flow, side| {
    live_flow(s, flow)?.cancelled = Some((side, "The verification was cancelled".into()));
    Ok(Value::Void)
});

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_verification_observe(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    call(status, || with(|s| {
        let (flow, side) = verification(s, ptr)?;
        Ok(s.add_task(Listener { iface: Iface::Verification, handle: listener }, Watch::Verification { flow, side }))
    }))
}

fn flow_fact<T: Default>(ptr: u64, status: &mut RustCallStatus, f: impl FnOnce(&State, &Flow, u64) -> T) -> T {
    call(status, || with(|s| {
        let (flow, side) = verification(s, ptr)?;
        Ok(f(s, &s.flows[&flow], side))
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_verification_flow_id(ptr: u64, status: &mut RustCallStatus) -> RustBuffer {
    flow_fact(ptr, status, |_, f, _| RustBuffer::from_vec(format!("flow-{}-{}", f.from, f.to_user).into_bytes()))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_verification_is_incoming(ptr: u64, status: &mut RustCallStatus) -> i8 {
    flow_fact(ptr, status, |_, f, side| (side != f.from) as i8)
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_verification_is_self_verification(ptr: u64, status: &mut RustCallStatus) -> i8 {
    flow_fact(ptr, status, |_, f, _| f.is_self() as i8)
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_verification_other_user_id(ptr: u64, status: &mut RustCallStatus) -> RustBuffer {
    flow_fact(ptr, status, |_, f, side| {
        let other = if side == f.from { &f.to_user } else { &f.from_user };
        RustBuffer::from_vec(other.clone().into_bytes())
    })
}

// -- trust in other people's identities --------------------------------------------------------------

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_user_trust(user: RustBuffer) |s, c, me| {
    let user = text(user);
    let other = s.user(&user)?;
    let trust = match s.user(&me)?.trusted.get(&user) {
        _ if !other.has_identity => 1,
        Some(resets) if *resets == other.identity_resets => 3,
        Some(_) => 4,
        None => 2,
    };
    Ok(buf(|w| w.i32(trust)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_acknowledge_identity(user: RustBuffer) |s, c, me| {
    let user = text(user);
    let resets = s.user(&user)?.identity_resets;
    s.user_mut(&me)?.acknowledged.insert(user, resets);
    Ok(Value::Void)
});

/// Members of the room whose identity was reset since this account last acknowledged it.
pub fn identity_changes(s: &State, client: u64, room: &str) -> Res<Vec<u8>> {
    let me = s.me(client)?;
    let viewer = s.user(&me)?;
    let r = s.room(room)?;
    let changed: Vec<(&str, String, bool)> = r.members.iter().filter_map(|m| {
        let other = s.users.get(&m.user)?;
        let seen = viewer.acknowledged.get(&m.user).copied().unwrap_or(0);
        (m.user != me && other.identity_resets > seen).then(|| (
            m.user.as_str(), other.display_name.clone(),
            viewer.trusted.get(&m.user).is_some(),
        ))
    }).collect();
    Ok(encode_vec(|w| w.seq(changed.into_iter(), |w, (user, name, was)| {
        w.string(user);
        w.opt_string(Some(&name));
        w.bool(was);
    })))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_identity_changes(ptr: u64, room: RustBuffer, listener: u64, status: &mut RustCallStatus) -> u64 {
    let room = text(room);
    observe_sync(ptr, listener, Iface::IdentityChange, |client| Watch::IdentityChanges { client, room }, status)
}

// -- live location ----------------------------------------------------------------------------------

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_start_live_location(room: RustBuffer, length: RustBuffer) |s, c, me| {
    let room = text(room);
    let length = crate::ffi::reader(length).i32();
    s.joined_room(&me, &room)?;
    let ends = now_ms() + funcs::live_length_ms(length);
    end_share(s, &me, &room);
    let event = s.post(&room, &me, Content::LiveLocation { live: true, geo_uri: None }, None, Vec::new())?;
    s.live.push(LiveShare { user: me.clone(), room: room.clone(), ends, location: None, updated: None, event });
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_send_live_location(room: RustBuffer, location: RustBuffer, area: RustBuffer) |s, c, me| {
    let room = text(room);
    let mut r = crate::ffi::reader(location);
    let (lat, lon, accuracy) = (r.f64(), r.f64(), r.opt(|r| r.f64()));
    let area = crate::ffi::reader(area).i32();
    let now = now_ms();
    let Some(share) = s.live.iter_mut().find(|l| l.user == me && l.room == room && l.ends > now) else {
        return err(LIVE_LOCATION_ENDED, "live location in this room has ended");
    };
    let (lat, lon) = funcs::blur(lat, lon, area);
    let accuracy = funcs::area_radius(area).or(accuracy);
    share.location = Some((lat, lon, accuracy));
    share.updated = Some(now);
    let event = share.event.clone();
    if let Some(Content::LiveLocation { geo_uri, .. }) = live_card(s, &room, &event) {
        *geo_uri = Some(funcs::geo_uri(lat, lon, accuracy));
    }
    Ok(Value::Void)
});

/// The content of the event in the room that shows a live share.
fn live_card<'a>(s: &'a mut State, room: &str, event: &str) -> Option<&'a mut Content> {
    s.room_mut(room).ok()?.events.iter_mut().find(|e| e.id == event).map(|e| &mut e.content)
}

/// Ends the user's live share in the room, and the event that shows it.
fn end_share(s: &mut State, me: &str, room: &str) {
    let ended: Vec<String> = s.live.iter().filter(|l| l.user == me && l.room == room).map(|l| l.event.clone()).collect();
    s.live.retain(|l| !(l.user == me && l.room == room));
    for event in ended {
        if let Some(Content::LiveLocation { live, .. }) = live_card(s, room, &event) {
            *live = false;
        }
    }
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_stop_live_location(room: RustBuffer) |s, c, me| {
    end_share(s, &me, &text(room));
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_own_live_locations() |s, c, me| {
    let now = now_ms();
    let own: Vec<&LiveShare> = s.live.iter().filter(|l| l.user == me && l.ends > now).collect();
    Ok(buf(|w| w.seq(own.into_iter(), |w, l| { w.string(&l.room); w.u64(l.ends); })))
});

/// Everyone sharing live location in a room this account is in, itself included.
pub fn live_people(s: &State, client: u64) -> Res<Vec<u8>> {
    let me = s.me(client)?;
    let now = now_ms();
    let people: Vec<&LiveShare> = s.live.iter()
        .filter(|l| l.ends > now && s.room(&l.room).map(|r| r.joined(&me)).unwrap_or(false))
        .collect();
    Ok(encode_vec(|w| w.seq(people.into_iter(), |w, l| {
        w.string(&l.room);
        w.string(&l.user);
        w.opt_string(s.name_of(&l.user).as_deref());
        w.opt_string(s.users.get(&l.user).and_then(|u| u.avatar.as_deref()));
        w.opt(l.location, |w, (lat, lon, acc)| { w.f64(lat); w.f64(lon); w.opt(acc, |w, a| w.f64(a)); });
        w.opt_u64(l.updated);
        w.u64(l.ends);
        w.bool(l.user == me);
    })))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_pockyclient_observe_live_locations(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    observe_sync(ptr, listener, Iface::LiveLocation, |client| Watch::LiveLocations { client }, status)
}
